/*
 * Declares a serializable exception type with no members of its own; each constructor passes its
 * message, inner exception or serialized data straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace DataTransfer.Classes.Service
{
  [Serializable]
  public class NoServerConfigurationException : Exception
  {
    public NoServerConfigurationException() {}

    public NoServerConfigurationException(string message)
      : base(message)
    {}

    public NoServerConfigurationException(string message, Exception inner)
      : base(message, inner)
    {}

    /// <summary>
    /// Rebuilds the exception during deserialization, with the base constructor restoring the
    /// message and inner exception from info.
    /// </summary>
    protected NoServerConfigurationException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {}
  }
}
