/*
 * Writes a DataTable or DataSet as UTF-16 XML to a file, replacing any file already at that path;
 * a failure is rethrown to the caller unchanged.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Text;

/// <summary>
/// ClsXmlWrite 的摘要说明
/// </summary>
public class ClsXmlWrite
{
	public ClsXmlWrite()
	{
	}

	/// <summary>
	/// Overwrites the file each time; the schema is left out.
	/// </summary>
	public void ExportDTToXml(DataTable vDataTable, string vFilename)
	{
		try
		{
			FileStream vFStream = new FileStream(vFilename, FileMode.Create);
			XmlTextWriter vXtw = new XmlTextWriter(vFStream, Encoding.Unicode);
            // With writeHierarchy false, only this table's rows are written, not those of related
            // child tables.
            vDataTable.WriteXml(vXtw, XmlWriteMode.IgnoreSchema,false);
			// Closing the XmlTextWriter also closes the FileStream under it.
			vXtw.Close();
		}
		catch (Exception)
		{
            throw;
		}
	}

    public void ExportDTToXml(DataSet vDataSet, string vFilename)
    {
        try
        {
            FileStream vFStream = new FileStream(vFilename, FileMode.Create);
            XmlTextWriter vXtw = new XmlTextWriter(vFStream, Encoding.Unicode);
            vDataSet.WriteXml(vXtw, XmlWriteMode.IgnoreSchema);
            vXtw.Close();
        }
        catch (Exception)
        {
            throw;
        }
    }

    public void ExportDTToXml(DataSet vDataSet, string vFilename,bool vWriteSchema)
    {
        try
        {
            FileStream vFStream = new FileStream(vFilename, FileMode.Create);
            XmlTextWriter vXtw = new XmlTextWriter(vFStream, Encoding.Unicode);
            // Always writes the schema inline before the data.
            vDataSet.WriteXml(vXtw, XmlWriteMode.WriteSchema);
            vXtw.Close();
            vFStream.Close();
            vFStream.Dispose();
        }
        catch (Exception)
        {
            throw;
        }
    }
}
