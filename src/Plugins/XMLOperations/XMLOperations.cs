/*
 * Checks an XML file against an XSD schema and applies an XSLT stylesheet to an XML file, writing
 * the result to a file. Validation shares one flag that the validation callback clears and the
 * Validate method returns.
 */
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;

namespace torneTec.ModelDesk.RoadGenerator.Plugins.XMLOperations
{
  public class XMLOperations
  {
    private bool m_IsValid;

    public bool IsValid
    {
      get { return m_IsValid; }
      set
      {
        if ( m_IsValid != value )
        {
          m_IsValid = value;
        }
      }
    }

    public XMLOperations()
    {
      this.IsValid = true;
    }

    public bool Validate( string XML, string XSD, string NameSchema )
    {
      // Reset first so a failure from an earlier call does not carry over.
      this.IsValid = true;

      try
      {
        XmlReaderSettings xmlConfig = new XmlReaderSettings();
        xmlConfig.Schemas.Add( NameSchema, XSD );
        xmlConfig.ValidationType = ValidationType.Schema;
        // Warnings also reach the handler, so they count as failures too.
        xmlConfig.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
        xmlConfig.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler( this.ValidationEventHandler );

        using ( XmlReader reader = XmlReader.Create( XML, xmlConfig ) )
        {
          // Reading to the end is what drives validation, and each problem fires the handler.
          while ( reader.Read() )
          {
          }
        }
      }
      catch
      {
        // Any exception, such as an unreadable file or a bad schema, also yields false.
        this.IsValid = false;
      }

      return this.IsValid;
    }

    public void Transform( string XMLFile, string XSLFile, string Output )
    {
      try
      {
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        readerSettings.DtdProcessing = DtdProcessing.Parse;
        // With no resolver, a DTD is parsed but external resources are not fetched.
        readerSettings.XmlResolver = null;

        XPathDocument xpath;
        using ( XmlReader inputReader = XmlReader.Create( XMLFile, readerSettings ) )
        {
          xpath = new XPathDocument( inputReader );
        }

        XslCompiledTransform xslt = new XslCompiledTransform();
        xslt.Load( XSLFile );

        using ( XmlTextWriter writer = new XmlTextWriter( Output, null ) )
        {
          xslt.Transform( xpath, null, writer );
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Clears the flag for both errors and warnings, without checking severity.
    /// </summary>
    private void ValidationEventHandler( object sender, ValidationEventArgs e )
    {
      this.IsValid = false;
    }
  }
}
