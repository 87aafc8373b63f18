/*
 * An Exception that carries a CPTExceptionEnum category plus its own text, which the Message
 * override returns instead of the base Exception message.
 */
using System;

namespace ALLATIA.Core.Channels
{
    public class CPTException : Exception
    {
        CPTExceptionEnum m_ExceptionType = CPTExceptionEnum.NotSet;
        public CPTExceptionEnum ExceptionType
        {
            get { return m_ExceptionType; }
        }

        string m_Message = "";
        public override string Message
        {
            get { return m_Message; }
        }

        public CPTException(CPTExceptionEnum exceptionType, string message)
        {
            m_ExceptionType = exceptionType;
            m_Message = message;
        }
    }
}
