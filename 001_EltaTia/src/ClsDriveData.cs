/*
 * Holds one decoded drive record as filled by the ClsDLAccess converters: a timestamp, two speeds,
 * two distances and two Taco values, each a plain get/set pair with no checks.
 */
using System;

namespace EltaTia
{
    /// <summary>
    /// 運転データクラス
    /// </summary>
    public class ClsDriveData
    {
        /// <summary>
        /// Timestamp（dd mm hh mm ss）
        /// </summary>
        private DateTime mTime = new DateTime();
        /// <summary>
        /// Defaults to DateTime.MinValue and stays so when the record's timestamp fails to parse.
        /// </summary>
        public DateTime Time
        {
            get { return mTime; }
            set { mTime = value; }
        }
        /// <summary>
        /// 速度（デジタル、1/256 km/s）
        /// </summary>
        private ushort mSpeed1;
        public ushort Speed1
        {
            get { return mSpeed1; }
            set { mSpeed1 = value; }
        }
        /// <summary>
        /// 速度（デジタル、1/256 km/s）
        /// </summary>
        private ushort mSpeed2;
        public ushort Speed2
        {
            get { return mSpeed2; }
            set { mSpeed2 = value; }
        }
        /// <summary>
        /// 走行距離（デジタル、2m単位）
        /// </summary>
        private int mDistance1;
        /// <summary>
        /// Distance1 and Distance2 are int rather than ushort, so totals above 65535 fit;
        /// ClsDLAccess adds 65536 per counted wrap.
        /// </summary>
        public int Distance1
        {
            get { return mDistance1; }
            set { mDistance1 = value; }
        }
        /// <summary>
        /// 走行距離（デジタル、2m単位）
        /// </summary>
        private int mDistance2;
        public int Distance2
        {
            get { return mDistance2; }
            set { mDistance2 = value; }
        }
        /// <summary>
        /// 回転数（アナログ、1/32Hz）
        /// </summary>
        private ushort mTaco1;
        public ushort Taco1
        {
            get { return mTaco1; }
            set { mTaco1 = value; }
        }
        /// <summary>
        /// 回転数（アナログ、1/32Hz）
        /// </summary>
        private ushort mTaco2;
        public ushort Taco2
        {
            get { return mTaco2; }
            set { mTaco2 = value; }
        }
    }
}
