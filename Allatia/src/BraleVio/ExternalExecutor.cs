using System;
using System.Xml;
using System.IO;
using System.Diagnostics;

namespace BraleVio
{
    /// <summary>
    ///  Class contain necessary parameter for mxxassistant spawn other program
    /// </summary>
    public class ExternalExecutor
    {
        /// <summary>
        /// handle number
        /// </summary>
        private int handleNum;
        /// <summary>
        /// handle source
        /// </summary>
        private string sourceStr;
        /// <summary>
        /// handle target
        /// </summary>
        private string targetStr;
        /// <summary>
        /// handle execution
        /// </summary>
        private string executeBin;

        /// <summary>
        /// get and set handle number
        /// </summary>
        /// <returns></returns>
        public int HandleNum
        {
            set
            {
                handleNum = value;
            }
            get
            {
                return handleNum;
            }
        }
        /// <summary>
        /// get and set handle source
        /// </summary>
        /// <returns></returns>
        public string SourceStr
        {
            set
            {
                sourceStr = value;
            }
            get
            {
                return sourceStr;
            }
        }
        /// <summary>
        /// get and set handle target
        /// </summary>
        /// <returns></returns>
        public string TargetStr
        {
            set
            {
                targetStr = value;
            }
            get
            {
                return targetStr;
            }
        }
        /// <summary>
        /// get and set handle execution
        /// </summary>
        /// <returns></returns>
        public string ExecuteBin
        {
            set
            {
                executeBin = value;
            }
            get
            {
                return executeBin;
            }
        }
        /// <summary>
        /// Make a value safe to place inside a quoted batch file argument
        /// </summary>
        private static string EscapeBatchArg(string value)
        {
            if (value == null) return value;
            return value.Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace("%", "%%");
        }
        /// <summary>
        /// Try to spawn external process to handle other software
        /// </summary>
        public void spawnExecute()
        {
            Console.WriteLine("handle:" + handleNum);
            Console.WriteLine("source:" + sourceStr);
            Console.WriteLine("target:" + targetStr);
            Console.WriteLine("execute:" + executeBin);

            string batname=targetStr.Substring(0, targetStr.LastIndexOf('\\'));
            batname += "\\run.bat";
            StreamWriter sw = new StreamWriter(batname);
            sw.Write("\"");
            sw.Write(EscapeBatchArg(executeBin));
            sw.Write("\"");
            sw.Write(" ");
            sw.Write("\"");
            sw.Write(EscapeBatchArg(sourceStr));
            sw.Write("\"");
            sw.Write(" ");
            sw.Write("\"");
            sw.Write(EscapeBatchArg(targetStr));
            sw.Write("\"");
            sw.Close();

            Process p = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = batname;
            p.StartInfo = startInfo;
            p.StartInfo.UseShellExecute = true;
            if (p.Start())
            {
                Console.WriteLine("Success");
            }
            else
            {
                Console.WriteLine("fail");
            }
            p.WaitForExit();
            p.Close();
        }
        /// <summary>
        /// Core function for call by external programe to handle other software litle thing. 
        /// </summary>
        /// <param name="xmlArgs"></param>
        /// <returns></returns>
        public static string Run(string xmlArgs)
        {
            // Create the XML Document
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            // Load the Xml file
            xmlDoc.LoadXml(xmlArgs);

            // Get the root element(SendCommand)
            XmlElement root = xmlDoc["SendCommand"];

            // Get the 'run' node
            XmlElement action = root["Run"];

            string executeBin = action.Attributes["exe"].Value.Trim();

            // Get the handle ID
            string handle = root.Attributes["handle"].Value.Trim();

            // Get the input names
            string sourceStr = action.Attributes["source"].Value.Trim();
            string targetStr = action.Attributes["target"].Value.Trim();

            int num = -1;
            try
            {
                num = Int32.Parse(handle);
                ExternalExecutor exobj = new ExternalExecutor();
                exobj.HandleNum = num;
                exobj.SourceStr = sourceStr;
                exobj.TargetStr = targetStr;
                exobj.ExecuteBin = executeBin;
                exobj.spawnExecute();

                // Set the message as 'ok'
                root.Attributes["command"].Value = "ok";
            }
            catch
            {
                // Set the message as 'cancel'
                root.Attributes["command"].Value = "cancel";
            }

            // Return the resultant XML text
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            xmlDoc.WriteContentTo(xw);
            // close writer
            xw.Close();
            sw.Close();
            return sw.ToString();
        }
    }
}
