/*
 * Data holder that pairs an integer kind id and a day with a nullable count, which starts as null.
 */
using System;

namespace ZENVEREN.Classes.Midelin
{
    public class SumOrdersCount    {
        int kindId = 0;
        public int KindId { get { return kindId; } set { kindId = value; } }

        DateTime day = DateTime.MinValue;
        public DateTime Day { get { return day; } set { day = value; } }

        int? sumOrdersCount = null;
        public int? SumCount { get { return sumOrdersCount; } set { sumOrdersCount = value; } }

    }
}
