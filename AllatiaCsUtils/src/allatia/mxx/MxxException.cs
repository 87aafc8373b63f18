using System;

namespace allatia.mxx
{
/// <summary>
/// An mxx file that can't be read or decoded.
/// </summary>
public class MxxException : Exception
  {
  public MxxException(String message)
    : base(message)
    {
    }
  }
}
