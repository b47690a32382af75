using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
    // интервал между опросами
    [Serializable]
    public struct JalderiaReplicationIntervalRule
    {
        /// <summary>
        /// Minimum time between replication polls.
        /// </summary>
        public TimeSpan minimalInterval;
    };

    // тип события репликации
    [Serializable]
    public enum JalderiaReplicationEventType
    {
        // компьютер неизвестен
        Unknown = 0,
        // компьютер принял у нас реплику
        Accepted = 1, // Компьютер принял реплику
        // реплика отвергнута удаленной стороной
        Rejected = 2, // Компьютер отверг реплику
        // композит создан
        Merged = 3, // Композит подготовлен, можно отправлять всем
        // реплика распространена всем
        Distributed = 4,
    };

}
