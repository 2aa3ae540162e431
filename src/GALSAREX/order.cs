/*
 * Plain data records that travel through ArrayLists into the forms: stock entries, orders and
 * sales. The constructors set string fields to empty strings, so the list views and the
 * String.Compare sorts never get a null from a freshly built record.
 */
using System;

namespace GALSAREX
{
    public class lager
    {
        public string BarCode;
        public string Place;
        public string Description;
        public int Count;

        public lager()
        {
            BarCode = "";
            Place = "";
            Description = "";
            Count = 0;
        }
    }

    public class order
    {
        public string BarCode;
        public int Count;
        public DateTime OrderDate;
        /// <summary>
        /// OrderDate is not set here and stays DateTime.MinValue until a caller assigns it.
        /// </summary>
        public order()
        {
            BarCode = "";
            Count = 0;
        }
    }

    /// <summary>
    /// One sold article; SoldDate is left at DateTime.MinValue unless set by the caller.
    /// </summary>
    public class sold
    {
        public string BarCode;
        public DateTime SoldDate;
        public sold()
        {
            BarCode = "";
        }
    }
}
