/*
 * Event logging model: severity and type enums, the event record, a notification rule with a
 * Hashtable filter, filter criteria, and a journal retention rule.
 */
using System;
using System.Collections;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	/// <summary>
	/// High is 0, so a default-initialized event reads as High severity.
	/// </summary>
	[Serializable]
	public enum JalderiaEventSeverity
	{
		High,
		Medium,
		Low,
	}

	//---------------------------------------------------------------------------
	[Serializable]
	public enum JalderiaEventType
	{
		/// <summary>
		/// Error is 0, so an unset event type defaults to Error.
		/// </summary>
		Error,
		Warning,
		Information,
		Debug,
	}

	[Serializable]
	public struct JalderiaEventInfo
	{
		public long eventOid;
		/// <summary>
		/// eventId is a plain int, so a JalderiaEventId value needs an explicit cast to be stored
		/// here.
		/// </summary>
		public int eventId;
		public JalderiaEventType type;
		public JalderiaEventSeverity severity;
		public DateTime creationTime;
		public string targetName;
		public Guid targetId;
		public string sourceName;
		public Guid sourceId;
		public string policyName;
		public Guid policyId;
		public JalderiaComponentFlag componentFlag;
		public int threadId;
		public bool hasAttachment;

		public string message;
		public Hashtable data;
	}

	[Serializable]
	public struct JalderiaEventNotificationRule
	{
		public Hashtable eventFilter;
		public JalderiaNotificationType type;
		public string mailRecepients;
		public bool attachment;

		public string description;
		public string subject;
	}

	[Serializable]
	[Flags]
	public enum JalderiaNotificationType
	{
		/// <summary>
		/// Mail is the only bit defined; zero sets no notification type.
		/// </summary>
		Mail = 1,
	}

	[Serializable]
	public enum JalderiaNotificationEventFilterCriterion
	{
		/// <summary>
		/// Criteria take implicit values from EventId = 0, so member order fixes each number.
		/// </summary>
		EventId,
		Type,
		Severity,
		SourceName,
		PolicyName,
		PolicyType,
		PolicyId,
	}
	
	[Serializable]
	public struct JalderiaEventJournalRetentionRule
	{
		public long minEventCount;
		public TimeSpan maxLifetime;
	}
}
