/*
 * Holds one graph point of time, speed and distance, all three set together by the constructor;
 * the setters allow later changes, and nothing is validated.
 */
using System;

namespace EltaTia
{
    /// <summary>
    /// グラフプロットデータクラス
    /// </summary>
    public class ClsPlotData
    {
        /// <summary>
        /// Timestamp（dd mm hh mm ss）
        /// </summary>
        private DateTime mTime = new DateTime();
        public DateTime Time
        {
            get { return mTime; }
            set { mTime = value; }
        }
        /// <summary>
        /// 速度（デジタル、1/256 km/s）
        /// </summary>
        private ushort mSpeed;
        public ushort Speed
        {
            get { return mSpeed; }
            set { mSpeed = value; }
        }
        /// <summary>
        /// 走行距離（デジタル、2m単位）
        /// </summary>
        private int mDistance;
        /// <summary>
        /// An int, so a wrap-corrected distance above 65535 fits.
        /// </summary>
        public int Distance
        {
            get { return mDistance; }
            set { mDistance = value; }
        }
        /// <summary>
        /// 各パラメータを設定し、クラスの新しいインスタンスを初期化します
        /// </summary>
        public ClsPlotData(DateTime time, ushort speed, int distance)
        {
            this.mTime = time;
            this.mSpeed = speed;
            this.mDistance = distance;
        }
    }    
}
