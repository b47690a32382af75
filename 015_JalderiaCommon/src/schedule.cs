using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	// Enum with types of schedule periods
	[Serializable]
	public enum JalderiaSchedulePeriod
	{
		/// <summary>
		/// Custom is zero, so it is the default for an unset schedule.
		/// </summary>
		Custom = 0,
		Minute = 1,
		Hour = 2,
		Day = 3,
		Week = 4,
		Month = 5,
		Once = 6,
	};

	// Структура описывает расписание запуска задачи резервирования
	[Serializable]
	public struct JalderiaScheduleRule
	{
		// период исполнения
		public JalderiaSchedulePeriod period;
		// times of start executing
		public TimeSpan[] times;
		// additional parametrs
		public object[] parameters;
		// start date
		public DateTime startTime;
		// expiration date
		public DateTime expirationTime;
		// exclution parameters
		public DateTime[] datesExcluded;
		public DayOfWeek[] weekDaysExcluded;
		public uint[] minutesExcluded;
		public uint[] hoursExcluded;
		public uint[] monthsExcluded;

		// периодичность запуска в пределах указанного диапазона
		public TimeSpan repetitiveSpan;
		// длительность выполнения задачи в пределах указанного диапазона
		public TimeSpan duration;
		// каждые X минут и дней для MIN и DAILY
		public UInt32 recurEvery;

		/// <summary>
		/// Floating dates add start points beyond the fixed times.
		/// </summary>
		public JalderiaFloatingDate[] floatingDates;
	};

	// Структура, описывающая правило повторения задачи 
	[Serializable]
	public struct JalderiaRepeatIntervalRule
	{
		/// <summary>
		/// The smallest allowed gap between repeated runs.
		/// </summary>
		public TimeSpan minimalInterval;
	};
}
