/*
 * Opens Stages/Stage1.xlsx under the data path at start and logs every sheet name and cell value
 * to the Unity console.
 */
using UnityEngine;
using System.Data;
using ExcelDataReader;
using System.IO;

public class NewBehaviourScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        XLSX();
    }

    void XLSX()
    {
        FileStream stream = File.Open(Application.dataPath + "/Stages/Stage1.xlsx", FileMode.Open, FileAccess.Read);
        IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);

        // The reader begins on the first sheet, and NextResult moves on to each later sheet.
        do
        {
            //表的名字
            Debug.Log(excelReader.Name);
            while (excelReader.Read())
            {
                //数据
                for (int i = 0; i < excelReader.FieldCount; i++)
                {
                    // Empty cells are logged as an empty string.
                    string s = excelReader.IsDBNull(i) ? string.Empty : excelReader.GetValue(i).ToString();
                    Debug.Log(s);
                }

            }
        } while (excelReader.NextResult());
        excelReader.Close();
    }
}
