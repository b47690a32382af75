/*
 * Builds a day-by-slot grid of an asset's recorded uptime states for a month or a week. Load picks
 * the period from the request, counts the weekdays already begun in it, reads the events inside
 * the period plus the last event before it, then walks every slot in time order, carrying the
 * current state forward and applying events as their times are reached. Results come back through
 * ref arguments: the state grid, minutes on per day, a list of slots where the state changed with
 * their times, the weekday count and the weekday on-time total.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GARTATRO.CF
{
    /// <summary>
    /// Functions used in the asset uptime page
    /// </summary>
    public static class AssetUptime
    {
        /// <summary>
        /// Gets all uptime data and prepares it for display in the browser
        /// </summary>
        /// <param name="dsUptimeData">Gets the state for the specified time period</param>
        /// <param name="dsMinutesOn">Gets the amount of minutes the asset was on</param>
        /// <param name="dsDateList">Gets some mouseover information</param>
        /// <param name="minuteInterval">Specified the amount of minutes there should be in each cell</param>
        public static void Load(object sender, EventArgs e,  ref int[,] dsUptimeData,  ref int[] dsMinutesOn,  ref List<KeyValuePair<string, DateTime>> dsDateList, int minuteInterval, string lastSeen, ref int[] averageDaysOn, ref int weekdays, ref int weekdaysontotal)
        {
            HttpContext ctx = HttpContext.Current;
            User.Current().CheckWebsiteAccess();
            weekdays = 0;
            weekdaysontotal = 0;

            try
            {
                //Get last scan time
                lastSeen = (DB.ExecuteScalar("SELECT TOP 1 Lasttime FROM TsysLastscan WHERE (AssetID = @AID) AND (CFGcode = 71)", DB.NewDBParameter("@AID", ctx.Request["AssetID"])).ToString());
            }
            catch (Exception) { }

            // year is an offset back from the current year, not a calendar year: 0 means this year
            // and 1 last year, and it is only used when a month is given.
            int year = ctx.Request["year"] == null ? 0 : int.Parse(ctx.Request["year"]);

            DateTime startDate;
            int weekCount;
            //Month is selected
            if (ctx.Request["month"] != null)
            {
                // For a month, each grid row is one day of that month, so weekCount is its day
                // count, for example 30 rows for a 30-day month.
                weekCount = DateTime.DaysInMonth(DateTime.Now.Year - year, int.Parse(ctx.Request["month"]));
                startDate = new DateTime(DateTime.Now.Year - year, int.Parse(ctx.Request["month"]), 1, 0, 0, 0);
            }
            //Weeks back > 0
            else if (ctx.Request["weeksback"] != null)
            {
                weekCount = 7;
                DateTime currentWeekStart = General.StartOfWeek(DateTime.Now, DayOfWeek.Monday);
                // weeksback counts whole weeks before the current one: a value of 2 moves the
                // start back 14 days from this week's Monday.
                DateTime startDateWeek = currentWeekStart.Subtract(new TimeSpan((int.Parse(ctx.Request["weeksback"])) * 7, 0, 0, 0));
                startDate = startDateWeek.Date;
            }
            //Current week is selected
            else
            {
                weekCount = 7;
                startDate = General.StartOfWeek(DateTime.Now, DayOfWeek.Monday);
            }

            // Counts Monday to Friday days of the period that have started (DayOfWeek 0 is
            // Sunday); the loop stops at the first day beginning after now, so days still ahead
            // are not counted.
            for (int weekday = 0; weekday < weekCount; weekday++)
            {
                //Check, otherwise there is not enough data
                if (startDate.AddDays(weekday) > DateTime.Now)
                {
                    break;
                }
                if ((int)startDate.AddDays(weekday).DayOfWeek != 0)
                {
                    if (startDate.AddDays(weekday).DayOfWeek != DayOfWeek.Saturday)
                    {
                        weekdays++;
                    }
                }
            }

            //Get uptime data for the specified timeperiod
            DataTable dtStates = DB.ExecuteDataset("SELECT EventTime, EventType FROM tblUptime WHERE AssetId=@AID AND EventTime BETWEEN @dateStart AND @date ORDER BY EventTime ASC",
                DB.NewDBParameter("@AID", ctx.Request["AssetID"]),
                DB.NewDBParameter("@dateStart", startDate),
                DB.NewDBParameter("@date", DateTime.Now + new TimeSpan(0, 0, 0)));

            //Get the state of the asset before the specified time period
            DataTable dtState1 = DB.ExecuteDataset("SELECT TOP 1 EventTime, EventType FROM tblUptime WHERE AssetId=@AID AND EventTime < @dateStart ORDER BY EventTime DESC",
                DB.NewDBParameter("@AID", ctx.Request["AssetID"]),
                DB.NewDBParameter("@dateStart", startDate));


            dsMinutesOn = new int[weekCount];
            for (int i = 0; i < weekCount; i++)
            {
                dsMinutesOn[i] = 0;
            }
            int count = 0;

            DateTime countDate = startDate;
            // Seeds the state from the last event before the period; with no earlier event it
            // starts as -1.
            int? state = dtState1.Rows.Count == 0 ? -1 : int.Parse(dtState1.Rows[0]["EventType"].ToString());
            // minuteInterval sets the slot width, giving 1440/minuteInterval slots per day, for
            // example 96 at 15 minutes, and zero throws. A slot index is hour*60/minuteInterval +
            // minute/minuteInterval, so 13:45 at 15 minutes is slot 52+3=55.
            dsUptimeData = new int[weekCount, 1440 / minuteInterval];
            dsDateList = new List<KeyValuePair<string, DateTime>>();
            DateTime LastSeen;
            // When lastSeen does not parse as a date, the grid stays all zeros, dsMinutesOn stays
            // zero and dsDateList stays empty.
            if (DateTime.TryParse(lastSeen, out LastSeen))
            {
                for (int day = 0; day < weekCount; day++)
                {
                    for (int hour = 0; hour < 24; hour++)
                    {
                        for (int minute = 0; minute < 60; minute = minute + minuteInterval)
                        {
                            // Once every event in the period is used, the state is kept until the
                            // first slot starting after LastSeen; that slot is recorded with
                            // LastSeen as its time, and it and every later slot are marked -1.
                            if (count >= dtStates.Rows.Count)
                            {
                                if (state != -1)
                                {
                                    if (new DateTime(countDate.Year, countDate.Month, countDate.Day, hour, minute, 0) > LastSeen)
                                    {
                                        dsDateList.Add(new KeyValuePair<string, DateTime>((day).ToString(System.Globalization.CultureInfo.InvariantCulture) + (((hour * 60 / minuteInterval) + (minute / minuteInterval)).ToString(System.Globalization.CultureInfo.InvariantCulture)), LastSeen));
                                        state = -1;
                                    }
                                }
                            }
                            else if ((DateTime)dtStates.Rows[count]["EventTime"] <= new DateTime(countDate.Year, countDate.Month, countDate.Day, hour, minute, 0))
                            {
                                // Events are taken in time order through the count cursor, at most
                                // one per slot, so each event is applied at the first free slot
                                // starting at or after its time. The key is the day index followed
                                // by the slot index, so day 2 slot 55 gives "255".
                                state = Int32.Parse(dtStates.Rows[count]["EventType"].ToString());
                                dsDateList.Add(new KeyValuePair<string, DateTime>((day).ToString(System.Globalization.CultureInfo.InvariantCulture) + (((hour * 60 / minuteInterval) + (minute / minuteInterval)).ToString(System.Globalization.CultureInfo.InvariantCulture)), (DateTime)dtStates.Rows[count]["EventTime"]));
                                count++;
                            }

                            dsUptimeData[day, hour * 60 / minuteInterval + minute / minuteInterval] = (int)state;
                            // States 1 and 4 count as on; each such slot adds minuteInterval
                            // minutes to its day and, for Monday to Friday, to weekdaysontotal.
                            if (state == 1 || state == 4)
                            {
                                dsMinutesOn[day] += minuteInterval;
                                if (countDate.DayOfWeek != DayOfWeek.Sunday && countDate.DayOfWeek != DayOfWeek.Saturday)
                                {
                                    weekdaysontotal += minuteInterval;
                                }
                            }
                        }
                    }
                    // countDate moves forward one day after all slots of a day, keeping the slot
                    // times in step with the day index.
                    countDate += new TimeSpan(1, 0, 0, 0);
                }
                // Ensures at least one entry, keyed "0" with the period start, when no change was
                // recorded.
                if (dsDateList.Count == 0)
                {
                    dsDateList.Add(new KeyValuePair<string, DateTime>("0", startDate));
                }
            }
        }

        private static DateTime ThisDay(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 23, 59, 59, 999);
        }

        private static DateTime Yesterday(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
        }
    }
}
