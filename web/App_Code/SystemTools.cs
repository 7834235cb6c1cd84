/*
 * Provides static helpers for data and Web Forms controls. ConvertDataReaderToDataTable copies a
 * SqlDataReader's columns and rows into a new DataTable. The SetListBoxItem overloads select the
 * first ListBox or DropDownList item whose value matches a string, ignoring case, and can first
 * map a boolean text to "1" or "0".
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public class SystemTools
{
    /// <summary>
    /// SqlDataReader转换成DataTable
    /// </summary>
    /// <param name="dataReader">SqlDataReader</param>
    /// <returns>DataTable</returns>
    public static DataTable ConvertDataReaderToDataTable(SqlDataReader dataReader)
    {

        DataTable objDataTable = new DataTable();

        try
        {

            // The columns are defined from the reader's field names and types before any row is
            // read. A duplicate column name makes Columns.Add throw.
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                DataColumn dataColumn = new DataColumn();
                dataColumn.DataType = dataReader.GetFieldType(i);
                dataColumn.ColumnName = dataReader.GetName(i);
                objDataTable.Columns.Add(dataColumn);
            }

            while (dataReader.Read())
            {
                DataRow dataRow = objDataTable.NewRow();
                for (int i = 0; i < dataReader.FieldCount; i++)
                {
                    // Values are copied by position, and DBNull is kept as DBNull.
                    dataRow[i] = dataReader[i];
                }
                objDataTable.Rows.Add(dataRow);
                dataRow = null;
            }

            // The reader is closed here only on success. On an exception it is rethrown while
            // still open.
            dataReader.Close();
            return objDataTable;
        }
        catch (Exception exp)
        {
            // The exception is rethrown with the same message and the original kept as
            // InnerException.
            throw new Exception(exp.Message, exp);
        }
    }


    /// <summary>
    /// 设置listBox中选中的项目
    /// </summary>
    /// <param name="listBox">需设置的listBox</param>
    /// <param name="sItemValue">需设置item的value</param>
    public static void SetListBoxItem(System.Web.UI.WebControls.ListBox listBox, string sItemValue)
    {
        int i = 0;
        foreach (ListItem sItem in listBox.Items)
        {
            // Values are compared in lower case and the first match wins. When nothing matches,
            // the selection is left unchanged, and a null sItemValue throws.
            if (sItem.Value.ToLower() == sItemValue.ToLower())
            {
                // i mirrors the foreach position, because foreach exposes no index.
                listBox.SelectedIndex = i;
                break;
            }
            i += 1;
        }
    }

    /// <summary>
    /// This is the same matching as the ListBox version above, applied to a DropDownList.
    /// </summary>
    public static void SetListBoxItem(System.Web.UI.WebControls.DropDownList listBox, string sItemValue)
    {
        int i = 0;
        foreach (ListItem sItem in listBox.Items)
        {
            if (sItem.Value.ToLower() == sItemValue.ToLower())
            {
                listBox.SelectedIndex = i;
                break;
            }
            i += 1;
        }
    }

    /// <summary>
    /// 设置listBox中选中的项目
    /// </summary>
    /// <param name="listBox">需设置的listBox</param>
    /// <param name="sItemValue">需设置item的Bool值</param>
    public static void SetListBoxItem(System.Web.UI.WebControls.ListBox listBox, string sItemValue, bool IsBool)
    {
        int i = 0;
        if (IsBool)
        {
            // "True" or "TRUE" maps to "1", and any other text, such as "yes", maps to "0" before
            // matching.
            sItemValue = sItemValue.ToLower() == "true" ? "1" : "0";
        }
        foreach (ListItem sItem in listBox.Items)
        {
            if (sItem.Value.ToLower() == sItemValue.ToLower())
            {
                listBox.SelectedIndex = i;
                break;
            }
            i += 1;
        }
    }

    public static void SetListBoxItem(System.Web.UI.WebControls.DropDownList listBox, string sItemValue, bool IsBool)
    {
        int i = 0;
        if (IsBool)
        {
            // This is the same boolean mapping for a DropDownList. A null sItemValue throws here
            // when IsBool is true.
            sItemValue = sItemValue.ToLower() == "true" ? "1" : "0";
        }
        foreach (ListItem sItem in listBox.Items)
        {
            if (sItem.Value.ToLower() == sItemValue.ToLower())
            {
                listBox.SelectedIndex = i;
                break;
            }
            i += 1;
        }
    }
}
