/*
 * Holds one car record as plain strings: an id, a number and five area values. Each value has its
 * own property, and the areas can also be read or written by position through the indexer.
 */
using System;

namespace Master
{
    public class CarMasterItem
    {
        public CarMasterItem(string id)
        {
            this.id = id;
        }

        public CarMasterItem(string id, string number,
            string area1, string area2, string area3, string area4, string area5)
        {
            this.id = id;
            this.number = number;
            this.area1 = area1;
            this.area2 = area2;
            this.area3 = area3;
            this.area4 = area4;
            this.area5 = area5;
        }

        /// <summary>
        /// Each field starts as string.Empty, so values not passed to a constructor read back as
        /// empty, never null, unless a setter assigns null.
        /// </summary>
        private string id = string.Empty;
        private string number = string.Empty;
        private string area1 = string.Empty;
        private string area2 = string.Empty;
        private string area3 = string.Empty;
        private string area4 = string.Empty;
        private string area5 = string.Empty;

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Number
        {
            get { return this.number; }
            set { this.number = value; }
        }

        public string Area1
        {
            get { return this.area1; }
            set { this.area1 = value; }
        }

        public string Area2
        {
            get { return this.area2; }
            set { this.area2 = value; }
        }

        public string Area3
        {
            get { return this.area3; }
            set { this.area3 = value; }
        }

        public string Area4
        {
            get { return this.area4; }
            set { this.area4 = value; }
        }

        public string Area5
        {
            get { return this.area5; }
            set { this.area5 = value; }
        }

        /// <summary>
        /// Maps a zero-based position to an area field: 0 reads or writes Area1 and 4 reads or
        /// writes Area5, so this[2] and Area3 are the same value.
        /// </summary>
        public string this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0:
                        return this.area1;
                    case 1:
                        return this.area2;
                    case 2:
                        return this.area3;
                    case 3:
                        return this.area4;
                    case 4:
                        return this.area5;
                    default:
                        // Any position outside 0 to 4, such as 5 or -1, throws
                        // IndexOutOfRangeException instead of returning a default.
                        throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (i)
                {
                    case 0:
                        this.area1 = value;
                        break;
                    case 1:
                        this.area2 = value;
                        break;
                    case 2:
                        this.area3 = value;
                        break;
                    case 3:
                        this.area4 = value;
                        break;
                    case 4:
                        this.area5 = value;
                        break;
                    default:
                        // A write to an out-of-range position throws the same way and leaves every
                        // field unchanged.
                        throw new IndexOutOfRangeException();
                }
            }
        }
    }
}
