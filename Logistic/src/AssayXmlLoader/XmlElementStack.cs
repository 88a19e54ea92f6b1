/*
 * Tracks the names of the XML elements that are currently open and renders them as one
 * slash-separated path.
 */
using System.Collections;

namespace AssayXmlLoader
{
   [System.Runtime.InteropServices.ComVisible(false)]
   public class XmlElementStack : Stack
   {
      public XmlElementStack( ) : base( )
      {}

      /// <summary>
      /// Stack enumerates from the newest entry, so each older, outer name is put in front. Pushing
      /// assay and then assayName gives /assay/assayName, and an empty stack gives an empty string.
      /// </summary>
      public string Name
      {
         get
         {
            string nameString = "";		
		
            foreach( string element in this )
            {
               if( nameString.Equals( "" ) )
               {
                  nameString = "/" + element;
               }
               else
               {
                  nameString = "/" + element + nameString;
               }
            }
		
            return nameString;
         }
      }
   }
}
