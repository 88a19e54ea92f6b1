/*
 * Reads an assay XML file through a schema-validating reader and turns it into a variance model, a
 * logistic curve model with its data and constraints, and an assay name. The constructor only
 * prepares the readers. Load then walks the nodes, keeps the path of open elements in an
 * XmlElementStack, and copies text found at fixed paths into local strings and a table of
 * responses keyed by concentration. After reading, makeVarianceModel parses the variance settings.
 * makeCurveModel then weights each response by that model, sorts the points and attaches 4PL or
 * 5PL constraints. Schema validation problems go to XmlValidationEventSource subscribers rather
 * than ending the read.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;

using  com.ralvedor.math.geometry2d;
using  com.ralvedor.math.variancemodel;
using  com.ralvedor.math.util;
using  com.ralvedor.math.datamodel;
using  com.ralvedor.math.datamodel.logistic;

namespace AssayXmlLoader
{
   /// <summary>
   /// The fixed Guid gives the class a stable COM identity. Members marked ComVisible(false) are
   /// left out of that COM view.
   /// </summary>
   [System.Runtime.InteropServices.GuidAttribute("C1FC4DAC-4B9F-4d69-93AE-B7D65FB5B7F3")] 
   public class XmlLoader
   {
      /// <summary>
      /// Same shape as the framework's ValidationEventHandler, but it carries the loader's own
      /// XmlValidationEventArgs.
      /// </summary>
      [System.Runtime.InteropServices.ComVisible(false)]
      public delegate void XmlValidationEventHandler(object sender, XmlValidationEventArgs e);

      /// <summary>
      /// Each ...Name field holds the full element path that Load compares against. The matching
      /// value field stays null until text at that path is read.
      /// </summary>
      private class ConstraintStrings
      {
         public string hiStatus = null;
         public string hiStatusName = null;
         public string loStatus = null;
         public string loStatusName = null;
         public string hi = null;
         public string hiName = null;
         public string lo = null;
         public string loName = null;
      }

      /// <summary>
      /// Null until a subscriber is added; a validation event with no subscriber is passed over.
      /// </summary>
      XmlLoader.XmlValidationEventHandler validationHandlers;
      /// <summary>
      /// Attached to the validating reader in the constructor. Because a handler is present, the
      /// reader reports schema errors here and keeps reading instead of throwing. Each error is
      /// rewrapped with its message and severity before it reaches subscribers.
      /// </summary>
      void ValidationHandler(object sender, ValidationEventArgs args)
      {
         if( validationHandlers != null )
         {
            validationHandlers(sender, new XmlValidationEventArgs(args));
         }
      }

      /// <summary>
      /// The Synchronized accessors lock on this instance, so add and remove calls from different
      /// threads change the combined delegate one at a time.
      /// </summary>
      public event XmlLoader.XmlValidationEventHandler XmlValidationEventSource
      {
         [MethodImpl(MethodImplOptions.Synchronized)]
         add
         {
            validationHandlers += value;
         }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove
         {
            validationHandlers -= value;
         }
      }


      /// <summary>
      /// Both stay null until Load finishes; Load sets the variance model first because the curve
      /// model is built from it.
      /// </summary>
      VarianceModel varianceModel = null;
      SingleDatasetScalarModel1d curveModel = null;

      /// <summary>
      /// Created in the constructor and read to the end, then closed, by Load, so one instance
      /// reads its file once.
      /// </summary>
      XmlValidatingReader vr = null;
      /// <summary>
      /// Set from text at /assay/assayName; if that path appears more than once, the last text
      /// wins.
      /// </summary>
      string assayName = null;
      /// <summary>
      /// Compiles the schema and wires validation here, but reads no document content; all
      /// validation events arrive during Load.
      /// </summary>
      public XmlLoader( string xmlFilePath, string xmlSchemaPath )
      {
         XmlSchemaCollection sc = new XmlSchemaCollection();
         // A null namespace argument makes the collection use the schema file's own target
         // namespace. A schema that fails to load or compile throws here, before any document is
         // read.
         sc.Add( null, xmlSchemaPath );

      	
         XmlTextReader r = new XmlTextReader( xmlFilePath );
         // With no resolver, external entities and references are not fetched while reading; the
         // validating reader needs one, or it never looks its schema collection up.
         r.XmlResolver = null;
         vr = new XmlValidatingReader( r );
         vr.XmlResolver = new XmlUrlResolver();
         vr.Schemas.Add( sc );


         // Hooking this before the first Read is what lets schema errors reach ValidationHandler
         // instead of surfacing as exceptions.
         vr.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);
      	
      }

      /// <summary>
      /// Null until Load succeeds; afterwards it is a FourPLModel or FivePLModel that already has
      /// its sorted data set.
      /// </summary>
      public SingleDatasetScalarModel1d CurveModel
      {
         get
         {
            return curveModel;
         }
      }

      /// <summary>
      /// Null until Load succeeds; afterwards it is the same model that weighted every curve point.
      /// </summary>
      public VarianceModel VarianceModel
      {
         get
         {
            return varianceModel;
         }
      }

      /// <summary>
      /// Null until Load has read text at /assay/assayName.
      /// </summary>
      public string AssayName
      {
         get
         {
            return assayName;
         }
      }

      /// <summary>
      /// Single pass over the document. Element starts push and element ends pop the stack, and
      /// each text node is routed by its full path into one of the local strings or the point
      /// table. Only after the reader is closed are the strings parsed into models. A value that is
      /// missing or not numeric therefore surfaces as an exception from the make... methods, not
      /// from the loop.
      /// </summary>
      public void Load( )
      {
         XmlElementStack stack = new XmlElementStack( );

         // Paths are built from LocalName, so they carry no namespace prefix. A document must
         // match these exact, case-sensitive paths for a value to be picked up.
         string assayNameName = "/assay/assayName";

         string varModelUnits  = null;
         string varModelConcAxisTransform  = null;
         string varModelVarAxisTransform  = null;
         string varModelParameterA  = null;
         string varModelParameterB  = null;
         string varModelDf  = null;

         string varModelUnitsName = "/assay/expectedVarianceModel/modelType/units";
         string varModelConcAxisTransformName = "/assay/expectedVarianceModel/modelType/concAxisTransform";
         string varModelVarAxisTransformName = "/assay/expectedVarianceModel/modelType/varianceAxisTransform";
         string varModelParameterAName = "/assay/expectedVarianceModel/parameters/a";
         string varModelParameterBName = "/assay/expectedVarianceModel/parameters/b";
         string varModelDfName = "/assay/expectedVarianceModel/parameters/df";
         // Holds the most recent concentration text; responses read later attach to it.
         string doubleConcentration = null;
         string doubleConcentrationName = "/assay/dataPoints/point/concentration";
         string doubleResponses = null;
         string doubleResponsesName = "/assay/dataPoints/point/responses";

         string modelType = null;
         string modelTypeName = "/assay/curveModel/curveModelName";

         ConstraintStrings aConstraint = new ConstraintStrings( );
         ConstraintStrings bConstraint = new ConstraintStrings( );
         ConstraintStrings cConstraint = new ConstraintStrings( );
         ConstraintStrings dConstraint = new ConstraintStrings( );
         ConstraintStrings gConstraint = new ConstraintStrings( );
         aConstraint.hiStatusName = "/assay/curveModel/parameterConstraints/aConstraint/histatus";
         aConstraint.loStatusName = "/assay/curveModel/parameterConstraints/aConstraint/lostatus";
         aConstraint.loName = "/assay/curveModel/parameterConstraints/aConstraint/lo";
         aConstraint.hiName = "/assay/curveModel/parameterConstraints/aConstraint/hi";
         bConstraint.hiStatusName = "/assay/curveModel/parameterConstraints/bConstraint/histatus";
         bConstraint.loStatusName = "/assay/curveModel/parameterConstraints/bConstraint/lostatus";
         bConstraint.loName = "/assay/curveModel/parameterConstraints/bConstraint/lo";
         bConstraint.hiName = "/assay/curveModel/parameterConstraints/bConstraint/hi";
         cConstraint.hiStatusName = "/assay/curveModel/parameterConstraints/cConstraint/histatus";
         cConstraint.loStatusName = "/assay/curveModel/parameterConstraints/cConstraint/lostatus";
         cConstraint.loName = "/assay/curveModel/parameterConstraints/cConstraint/lo";
         cConstraint.hiName = "/assay/curveModel/parameterConstraints/cConstraint/hi";
         dConstraint.hiStatusName = "/assay/curveModel/parameterConstraints/dConstraint/histatus";
         dConstraint.loStatusName = "/assay/curveModel/parameterConstraints/dConstraint/lostatus";
         dConstraint.loName = "/assay/curveModel/parameterConstraints/dConstraint/lo";
         dConstraint.hiName = "/assay/curveModel/parameterConstraints/dConstraint/hi";
         gConstraint.hiStatusName = "/assay/curveModel/parameterConstraints/gConstraint/histatus";
         gConstraint.loStatusName = "/assay/curveModel/parameterConstraints/gConstraint/lostatus";
         gConstraint.loName = "/assay/curveModel/parameterConstraints/gConstraint/lo";
         gConstraint.hiName = "/assay/curveModel/parameterConstraints/gConstraint/hi";



         // Keys are the raw concentration strings and values are ArrayLists of response strings.
         // Text equal to an earlier concentration adds to the same list, while "1" and "1.0" form
         // two separate keys.
         Hashtable pointHash = new Hashtable( );

         // Space, tab, vertical tab, form feed, line feed and carriage return: responses may be
         // spread over several lines.
         char[] delimiters = " \t\x000B\x000C\n\r".ToCharArray();


            
         while( vr.Read( ) )
         {
            switch( vr.NodeType )
            {
               case XmlNodeType.Element:
                  // An empty element such as <x/> produces no EndElement, so only start tags
                  // that will be closed push.
                  if( !vr.IsEmptyElement )
                  {
                     stack.Push( vr.LocalName );
                  }
               break;
               case XmlNodeType.Text:

               
                  // Path of the element that directly contains this text, rebuilt from the stack
                  // for every text node.
                  string name = stack.Name;
                  // Each path is assigned wherever it occurs. If an element repeats, the later
                  // text overwrites the earlier one, except for concentrations and responses,
                  // which go into the point table.
                  if( name.Equals( assayNameName ) )
                  {
                     assayName = vr.Value;
                  }
                  else if( name.Equals( modelTypeName ) )
                  {
                     modelType = vr.Value;
                  }
                  else if( name.Equals( aConstraint.hiName ) )
                  {
                     aConstraint.hi = vr.Value;
                  }
                  else if( name.Equals( aConstraint.loName ) )
                  {
                     aConstraint.lo = vr.Value;
                  }
                  else if( name.Equals( aConstraint.hiStatusName ) )
                  {
                     aConstraint.hiStatus = vr.Value;
                  }
                  else if( name.Equals( aConstraint.loStatusName ) )
                  {
                     aConstraint.loStatus = vr.Value;
                  }
                  else if( name.Equals( bConstraint.hiName ) )
                  {
                     bConstraint.hi = vr.Value;
                  }
                  else if( name.Equals( bConstraint.loName ) )
                  {
                     bConstraint.lo = vr.Value;
                  }
                  else if( name.Equals( bConstraint.hiStatusName ) )
                  {
                     bConstraint.hiStatus = vr.Value;
                  }
                  else if( name.Equals( bConstraint.loStatusName ) )
                  {
                     bConstraint.loStatus = vr.Value;
                  }
                  else if( name.Equals( cConstraint.hiName ) )
                  {
                     cConstraint.hi = vr.Value;
                  }
                  else if( name.Equals( cConstraint.loName ) )
                  {
                     cConstraint.lo = vr.Value;
                  }
                  else if( name.Equals( cConstraint.hiStatusName ) )
                  {
                     cConstraint.hiStatus = vr.Value;
                  }
                  else if( name.Equals( cConstraint.loStatusName ) )
                  {
                     cConstraint.loStatus = vr.Value;
                  }
                  else if( name.Equals( dConstraint.hiName ) )
                  {
                     dConstraint.hi = vr.Value;
                  }
                  else if( name.Equals( dConstraint.loName ) )
                  {
                     dConstraint.lo = vr.Value;
                  }
                  else if( name.Equals( dConstraint.hiStatusName ) )
                  {
                     dConstraint.hiStatus = vr.Value;
                  }
                  else if( name.Equals( dConstraint.loStatusName ) )
                  {
                     dConstraint.loStatus = vr.Value;
                  }
                  else if( name.Equals( gConstraint.hiName ) )
                  {
                     gConstraint.hi = vr.Value;
                  }
                  else if( name.Equals( gConstraint.loName ) )
                  {
                     gConstraint.lo = vr.Value;
                  }
                  else if( name.Equals( gConstraint.hiStatusName ) )
                  {
                     gConstraint.hiStatus = vr.Value;
                  }
                  else if( name.Equals( gConstraint.loStatusName ) )
                  {
                     gConstraint.loStatus = vr.Value;
                  }
                  else if( name.Equals( varModelUnitsName ) )
                  {
                     varModelUnits = vr.Value;
                  }
                  else if( name.Equals( varModelConcAxisTransformName ) )
                  {
                     varModelConcAxisTransform = vr.Value;
                  }
                  else if( name.Equals( varModelVarAxisTransformName ) )
                  {
                     varModelVarAxisTransform = vr.Value;
                  }
                  else if( name.Equals( varModelParameterAName ) )
                  {
                     varModelParameterA = vr.Value;
                  }
                  else if( name.Equals( varModelParameterBName ) )
                  {
                     varModelParameterB = vr.Value;
                  }
                  else if( name.Equals( varModelDfName ) )
                  {
                     varModelDf = vr.Value;
                  }
                  else if( name.Equals( doubleConcentrationName ) )
                  {
                     doubleConcentration = vr.Value;
                     // Creates the list only for a new concentration, so a repeated concentration
                     // keeps the responses gathered so far.
                     if( !pointHash.ContainsKey( doubleConcentration ) )
                     {
                        pointHash[ doubleConcentration ] = new ArrayList( );
                     }
                  }
                  else if( name.Equals( doubleResponsesName ) )
                  {
                     doubleResponses = vr.Value;
                     // Consecutive, leading or trailing delimiters give no empty strings.
                     string[] responses = doubleResponses.Split( delimiters, StringSplitOptions.RemoveEmptyEntries );
                     // Responses belong to whichever concentration text came last in document
                     // order, not to an enclosing element.
                     ArrayList responseList = (ArrayList)pointHash[ doubleConcentration ];
                     // Example: concentration 10 followed by responses "1.2 1.5\n1.7" adds 1.2,
                     // 1.5 and 1.7 as three strings to the list for key 10.
                     responseList.AddRange( responses );
                  }
					
               break;
               case XmlNodeType.EndElement:
                  // Matches the push made for each non-empty start tag, keeping the stack equal to
                  // the open elements.
                  stack.Pop( );
               break;
               // Attributes, whitespace, CDATA, comments and other node types are skipped, so
               // values must appear as plain text content.
               default:
               break;

            }
         }
         vr.Close( );


         // The variance model must exist first because makeCurveModel uses it to weight every
         // point.
         varianceModel = makeVarianceModel( varModelUnits, varModelConcAxisTransform, varModelVarAxisTransform, varModelParameterA, varModelParameterB );
         curveModel = makeCurveModel( modelType, pointHash, varianceModel, aConstraint, bConstraint, cConstraint, dConstraint, gConstraint );
      }

      /// <summary>
      /// Picks one of eight models from units (variance or cv) and the two axis transforms; any
      /// other combination is an unknown variance model type.
      /// </summary>
      private com.ralvedor.math.variancemodel.VarianceModel makeVarianceModel( string varModelUnits, string varModelConcAxisTransform, string varModelVarAxisTransform, string varModelParameterA, string varModelParameterB )
      {
         string varianceName = "variance";
         string cvName = "cv";
         string linearName = "linear";
         string logarithmicName = "logarithmic";



         VarianceModel varianceModel = null;

         // Both parameters are parsed in invariant culture before the type is checked. A missing
         // or non-numeric a or b throws here even when the type strings are also wrong.
         double varModelParameterADouble = double.Parse( varModelParameterA, CultureInfo.InvariantCulture );
         double varModelParameterBDouble = double.Parse( varModelParameterB, CultureInfo.InvariantCulture );


         // The comparisons are exact and case-sensitive. For example, units cv with concentration
         // transform logarithmic and variance transform linear selects LogarithmicCvModel.
         if( varModelUnits == varianceName )
         {
            if( varModelConcAxisTransform == linearName &&  varModelVarAxisTransform == linearName )
            {
               varianceModel = new LinearVarianceModel( varModelParameterADouble, varModelParameterBDouble );
            }
            else if ( varModelConcAxisTransform == logarithmicName &&  varModelVarAxisTransform == linearName )
            {
               varianceModel = new LogarithmicVarianceModel( varModelParameterADouble, varModelParameterBDouble );

            }
            else if ( varModelConcAxisTransform == linearName && varModelVarAxisTransform ==  logarithmicName  )
            {
               varianceModel = new ExponentialVarianceModel( varModelParameterADouble, varModelParameterBDouble );

            }
            else if ( varModelConcAxisTransform == logarithmicName && varModelVarAxisTransform == logarithmicName )
            {
               varianceModel = new PowerLawVarianceModel( varModelParameterADouble, varModelParameterBDouble );
            }

         }
         else if( varModelUnits == cvName )
         {
            if( varModelConcAxisTransform == linearName &&  varModelVarAxisTransform == linearName )
            {
               varianceModel = new LinearCvModel( varModelParameterADouble, varModelParameterBDouble );
            }
            else if( varModelConcAxisTransform == logarithmicName &&  varModelVarAxisTransform == linearName )
            {
               varianceModel = new LogarithmicCvModel( varModelParameterADouble, varModelParameterBDouble );
            }
            else if( varModelConcAxisTransform == linearName && varModelVarAxisTransform == logarithmicName )
            {
               varianceModel = new ExponentialCvModel( varModelParameterADouble, varModelParameterBDouble );
            }
            else if( varModelConcAxisTransform == logarithmicName && varModelVarAxisTransform == logarithmicName )
            {
               varianceModel = new PowerLawCvModel( varModelParameterADouble, varModelParameterBDouble );
            }
         }
         // Reached with null both for unknown units and for an unknown pair of transforms.
         if( varianceModel == null )
         {
            throw new LogisticModelException( "Unknown variance model type." );
         }

         return varianceModel;
      }



      /// <summary>
      /// Flattens the concentration table into one point array and records which points share a
      /// concentration. It weights each point by the inverse of the model's variance, sorts the
      /// points, and builds a 4PL or 5PL model carrying constraints and data. Concentration and
      /// response strings are parsed here in invariant culture, so bad numbers throw at this stage.
      /// </summary>
      private com.ralvedor.math.datamodel.SingleDatasetScalarModel1d makeCurveModel( string modelType, Hashtable points, com.ralvedor.math.variancemodel.VarianceModel vm, ConstraintStrings aConstraint, ConstraintStrings bConstraint, ConstraintStrings cConstraint, ConstraintStrings dConstraint, ConstraintStrings gConstraint )

      {
         SingleDatasetScalarModel1d curveModel = null;


         // Total number of responses over all concentrations. For example, three responses at 1
         // and two at 2 give 5.
         int count = 0;
         foreach( string key in points.Keys )
         {
            count = count + ( (ArrayList)points[key] ).Count;
         }


         // One slot per response; indices gets one group entry per point.
         ScalarModelpoint1d[] modelpoints = new ScalarModelpoint1d[ count ];
         int[][] indices = new int[ count ][];

         {
            int i = 0;
            // Hashtable key order is unspecified, so the order of points before the sort follows
            // no rule.
            foreach( string key in points.Keys )
            {
               double conc;
               conc = double.Parse( key, CultureInfo.InvariantCulture );
               int j = 0;



               ArrayList modelpointList = (ArrayList)points[key];
               // Group of point positions for this concentration; it is filled as the inner loop
               // runs.
               int[] concpts = new int[ modelpointList.Count ];
               foreach( string response in modelpointList )
               {

                  double resp = double.Parse( response, CultureInfo.InvariantCulture );


                  // The weight is 1 divided by the variance at (concentration, response). Since
                  // this is double division, a zero variance gives an infinite weight rather than
                  // an exception.
                  modelpoints[i] = new DefaultScalarModelpoint1d(1.0 / vm.getVariance( new com.ralvedor.math.geometry2d.Point( conc, resp ) ), conc, resp );
                  concpts[ j++ ] = i;
                  // Every point of one concentration refers to the same array. In the example
                  // above, points 0 to 2 all share {0,1,2} and points 3 and 4 share {3,4},
                  // assuming concentration 1 is enumerated first.
                  indices[i] = concpts;
                  i++;
               }
            }
            DefaultScalarDataset1d data = new DefaultScalarDataset1d( modelpoints, indices );

            // The sort uses an XComparator; the unsorted data object is not used after this.
            DefaultScalarDataset1d sortedData = (DefaultScalarDataset1d)ScalarDataset1dOps.sort( data, new com.ralvedor.math.datamodel.XComparator() );


            // Only "4pl" and "5pl" are recognised; any other value is an unknown curve model type.
            if( modelType == "4pl" )
            {
               FourPLModel m = new FourPLModel();



               // The g constraint strings are read from the file but not used for a 4PL model.
               m.Constraints = make4PLConstraints( aConstraint, bConstraint, cConstraint, dConstraint );


               curveModel = m;
            }
            else if(modelType == "5pl")
            {
               FivePLModel m = new FivePLModel();
               m.Constraints = make5PLConstraints( aConstraint, bConstraint, cConstraint, dConstraint, gConstraint );
               curveModel = m;
            }
            else
            {
               throw new LogisticModelException( "Unknown curve model type" );
            }
            // Data is attached after the constraints, to whichever model was chosen.
            curveModel.setData(sortedData);
         }
         return curveModel;
      }


      /// <summary>
      /// One interval constraint each for a, b, c and d, built from the matching parsed strings.
      /// </summary>
      private ABCDConstraints make4PLConstraints( ConstraintStrings aConstraint, ConstraintStrings bConstraint, ConstraintStrings cConstraint, ConstraintStrings dConstraint )
      {
         ABCDConstraints constraints = new ABCDConstraints();
         constraints.a = makeIntervalConstraint( aConstraint );
         constraints.b = makeIntervalConstraint( bConstraint );
         constraints.c = makeIntervalConstraint( cConstraint );
         constraints.d = makeIntervalConstraint( dConstraint );

         
         return constraints;
      }

      /// <summary>
      /// Same as make4PLConstraints, plus an interval for g.
      /// </summary>
      private ABCDGConstraints make5PLConstraints( ConstraintStrings aConstraint, ConstraintStrings bConstraint, ConstraintStrings cConstraint, ConstraintStrings dConstraint, ConstraintStrings gConstraint )
      {
         ABCDGConstraints constraints = new ABCDGConstraints();
         constraints.a = makeIntervalConstraint( aConstraint );
         constraints.b = makeIntervalConstraint( bConstraint );
         constraints.c = makeIntervalConstraint( cConstraint );
         constraints.d = makeIntervalConstraint( dConstraint );
         constraints.g = makeIntervalConstraint( gConstraint );
         
         return constraints;
      }

      /// <summary>
      /// Turns one parameter's four strings into an IntervalConstraint with separate active flags
      /// for the low and high bounds.
      /// </summary>
      private IntervalConstraint makeIntervalConstraint( ConstraintStrings constraintStrings )
      {
         bool conHiActive;
         // Only the exact text active switches a bound on; any other text, or no element at all,
         // leaves it inactive.
         if (constraintStrings.hiStatus == "active")
         {
             conHiActive = true;
         }
         else
         {
             conHiActive = false;
         }
         
         bool conLoActive;
         if (constraintStrings.loStatus == "active")
         {
             conLoActive = true;
         }
         else
         {
             conLoActive = false;
         }

         // Both bounds are parsed even when inactive, so every parameter needs numeric lo and hi
         // text, or double.Parse throws.
         double ci_lo = double.Parse(constraintStrings.lo, CultureInfo.InvariantCulture);
         double ci_hi = double.Parse(constraintStrings.hi, CultureInfo.InvariantCulture);

         // Argument order is low flag, high flag, low value, high value.
         return new IntervalConstraint(conLoActive, conHiActive, ci_lo, ci_hi);
      }



   }
}
