/*
 * Compacts an Access database through the JRO engine and deletes files, turning every exception
 * into a false result. Compact clears DestFile, compacts the source connection into the
 * destination connection, and counts success by whether DestFile exists afterwards. FildDelete
 * counts success by the file being gone.
 */
using System;
/// <summary>
/// clsAccessManage 的摘要描述
/// </summary>
public class ClsAccessManage
{
    public ClsAccessManage()
    {
    }
    /// <summary>
    /// AsscessDB 資料庫壓縮
    /// sourceConnection 來源database
    /// destConnection 目標database
    /// </summary>
    /// <returns> true 成功   false 失敗 </returns>
    public bool Compact(string sourceConnection, string destConnection, string DestFile)
    {
        try
        {
            //若來源檔案已經有暫存檔存在則刪除
            if (System.IO.File.Exists(DestFile) == true)
            {
                System.IO.File.Delete(DestFile);
            }
            //建立壓縮檔案
            JRO.JetEngineClass objEng = new JRO.JetEngineClass();
            objEng.CompactDatabase(sourceConnection, destConnection);

            // Success rests on DestFile alone, so a destConnection that names some other path
            // yields false even after the compact step succeeds.
            if (System.IO.File.Exists(DestFile) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
           
        }
        catch (Exception e)
        {

            return false;
        }
        
    }
    /// <summary>
    /// 刪除檔案
    /// 
    /// </summary>
    /// <param name="DestFile">檔名</param>
    /// <returns></returns>
    public bool FildDelete(string DestFile)
    {
        try
        {
            //若來源檔案已經有暫存檔存在則刪除
            if (System.IO.File.Exists(DestFile) == true)
            {
                System.IO.File.Delete(DestFile);
            }
            // File.Exists returns false for a null, empty or invalid path, so such a DestFile
            // skips the delete and returns true.
            if (System.IO.File.Exists(DestFile) == true)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        catch (Exception e)
        {
            return false;
        }

    }

}
