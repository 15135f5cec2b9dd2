/*
 * Runs XMLOperations from the command line: the first argument selects validate, which prints
 * valid or invalid, or transform.
 */
#:project src/Plugins/XMLOperations/XMLOperations.csproj
#:property PublishAot=false
using torneTec.ModelDesk.RoadGenerator.Plugins.XMLOperations;

XMLOperations operations = new XMLOperations();
if ( args[0] == "validate" )
  Console.WriteLine( operations.Validate( args[1], args[2], args[3] ) ? "valid" : "invalid" );
else if ( args[0] == "transform" )
  operations.Transform( args[1], args[2], args[3] );
