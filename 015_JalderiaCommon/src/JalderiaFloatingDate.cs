using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Yearly repeating punctual date which is based on relative calculation.
    /// Means 3rd saturday, 4th sunday and etc.
    /// </summary>
    [Serializable]
    public struct JalderiaFloatingDate
    {
        // Fields
        public JalderiaWeekDayNumberInMonth weekDayNumberInMonth;
        public DayOfWeek weekDay;

        // Constructors
        public JalderiaFloatingDate(JalderiaWeekDayNumberInMonth weekDayNumberInMonth, DayOfWeek weekDay)
        {
            // Fields are public and mutable; the constructor only copies both values and does no
            // range check on either.
            this.weekDayNumberInMonth = weekDayNumberInMonth;
            this.weekDay = weekDay;
        }
    }
}
