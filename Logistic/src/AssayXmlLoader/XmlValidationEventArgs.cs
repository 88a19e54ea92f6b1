/*
 * Carries one validation message and its severity to loader subscribers. The values are either
 * copied from schema ValidationEventArgs or given directly.
 */
using System;
using System.Xml.Schema;

namespace AssayXmlLoader
{
   [System.Runtime.InteropServices.ComVisible(false)]
   public class XmlValidationEventArgs: EventArgs
   {
      /// <summary>
      /// Without arguments, the message is XmlError and the severity is Error.
      /// </summary>
      public XmlValidationEventArgs()
      {
         this.Message = "XmlError";
         this.Severity = XmlSeverityType.Error;
      }
      /// <summary>
      /// Copies only the message and severity; the exception inside the source arguments is not
      /// kept.
      /// </summary>
      public XmlValidationEventArgs( ValidationEventArgs eArgs )
      {
         this.Message = eArgs.Message;
         this.Severity = eArgs.Severity;
      }

      string message = null;

      public XmlValidationEventArgs( string message , XmlSeverityType severity)
      {
         Message = message;
         Severity = severity; 
      }

      public string Message
      {
         get{ return message;}
         set{message=value;}
      }

      XmlSeverityType severity;

      public XmlSeverityType Severity
      {
         get{ return severity;}
         set{severity=value;}
      }
   }

}
