// Stand-in for the host program's data layer (Hydrobase.hydrobaseADO): tables kept in XML files,
// read and written by DataSet.
using System.Data;

namespace Hydrobase
{
	public class hydrobaseADO
	{
		/// <summary>Loads the file into the set; the rows read before are replaced, not doubled.</summary>
		public void AttachDataBaseinDataSet(DataSet set, string path)
		{
			set.Clear();
			set.ReadXml(path);
		}

		/// <summary>Writes a new file holding one table with these columns and one empty row.</summary>
		public void TableCreation(string path, string[] columns, string title)
		{
			DataSet set = new DataSet(title);
			DataTable table = set.Tables.Add();
			foreach (string column in columns)
				table.Columns.Add(column);
			table.Rows.Add(table.NewRow());
			set.WriteXml(path, XmlWriteMode.WriteSchema);
		}

		public void SaveTable(DataSet set, string path, int tableIndex, string title)
		{
			set.DataSetName = title;
			set.Tables[tableIndex].WriteXml(path, XmlWriteMode.WriteSchema);
		}
	}
}
