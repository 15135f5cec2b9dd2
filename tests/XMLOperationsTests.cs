/*
 * Checks XMLOperations on inputs written to temporary files. The result of Validate and the
 * IsValid it leaves must agree: true for content that matches the schema under the given
 * namespace, false otherwise. Transform must expand DTD entities into its output and must create
 * no file when its inputs are missing.
 */
using System.IO;
using torneTec.ModelDesk.RoadGenerator.Plugins.XMLOperations;
using Xunit;

public class XMLOperationsTests
{
  /// <summary>
  /// Declares one qualified element, road, of type int in urn:road, so the content 5 passes and
  /// five fails.
  /// </summary>
  const string Xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='urn:road' elementFormDefault='qualified'><xs:element name='road' type='xs:int'/></xs:schema>";

  static string Write( string text )
  {
    string path = Path.GetTempFileName();
    File.WriteAllText( path, text );
    return path;
  }

  [Theory]
  [InlineData( "<road xmlns='urn:road'>5</road>", "urn:road", true )]
  [InlineData( "<road xmlns='urn:road'>five</road>", "urn:road", false )]  // validation error
  [InlineData( "<road xmlns='urn:other'>5</road>", "urn:road", false )]    // warning: no schema for the root
  [InlineData( "<road xmlns='urn:road'>5</road>", "urn:wrong", false )]    // NameSchema mismatch throws
  public void Validate_TellsWhetherTheFileMeetsTheSchema( string xml, string nameSchema, bool expected )
  {
    XMLOperations operations = new XMLOperations();
    Assert.Equal( expected, operations.Validate( Write( xml ), Write( Xsd ), nameSchema ) );
    Assert.Equal( expected, operations.IsValid );
  }

  [Fact]
  public void Transform_WritesTheStylesheetOutputWithDtdEntities()
  {
    // The internal DTD declares the entity name as A1, and the expected output shows it expanded.
    string xml = Write( "<!DOCTYPE road [<!ENTITY name 'A1'>]><road>&name;</road>" );
    string xsl = Write( "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><out><xsl:value-of select='road'/></out></xsl:template></xsl:stylesheet>" );
    string output = Path.GetTempFileName();

    new XMLOperations().Transform( xml, xsl, output );
    Assert.Equal( "<out>A1</out>", File.ReadAllText( output ) );
  }

  [Fact]
  public void Transform_MissingInputWritesNoOutput()
  {
    string output = Path.GetTempFileName();
    // Deleting the new temp file leaves a free path, so the final assertion shows that Transform
    // created nothing.
    File.Delete( output );

    new XMLOperations().Transform( output + ".xml", output + ".xsl", output );
    Assert.False( File.Exists( output ) );
  }
}
