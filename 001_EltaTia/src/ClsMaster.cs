/*
 * Reads the driver and car masters through Master's DriverMaster and CarMaster and returns each
 * entry as a string array. Driver rows are [Id, Name] and car rows are [Id, Number, Area1…Area5].
 * On an exception the error is logged and the rows gathered so far are returned, so the result may
 * be empty but is never null.
 */
using System;
using System.Collections.Generic;
using Master;

namespace EltaTia
{
    /// <summary>
    /// マスタ（ドライバー、車両）の読込み。Master の DriverMaster / CarMaster が読む CSV を行の配列で返す
    /// </summary>
    public class ClsMaster
    {
        /// <summary>
        /// ReadMaster tests only for Driver, so any other value, including an undefined cast, is
        /// read as Car.
        /// </summary>
        public enum MasterType
        {
            Driver,     // ドライバー（ID、運転者名）
            Car         // 車両（ID、車両番号、運行区域1～5）
        }

        /// <summary>
        /// マスタの読込み（ヘッダー行を除く）
        /// </summary>
        public static List<string[]> ReadMaster(MasterType type)
        {
            List<string[]> rows = new List<string[]>();
            try
            {
                if (type == MasterType.Driver)
                {
                    foreach (DriverMasterItem item in DriverMaster.GetDriverList())
                        rows.Add(new string[] { item.Id, item.Name });
                }
                else
                {
                    foreach (CarMasterItem item in CarMaster.GetCarList())
                        rows.Add(new string[] { item.Id, item.Number, item.Area1, item.Area2, item.Area3, item.Area4, item.Area5 });
                }
            }
            catch (Exception ex)
            {
                Program.Log.WriteError(ex.Message, System.Reflection.MethodInfo.GetCurrentMethod());
            }
            return rows;
        }
    }
}
