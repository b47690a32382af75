namespace Jalderia.Common
{
	/// <summary>
	/// Ids are persisted and exchanged, so existing values must stay fixed; groups are not
	/// contiguous and new ids must avoid all used numbers.
	/// </summary>
	public enum JalderiaEventId
	{
		//---------- Сообщения об изменении состояния компонетнов ------------
		// Запуск компонента
		ComponentStartNotice						= 18,
		// Завершение компонента
		ComponentStopNotice							= 19,
		// уведомление об ошибке создания компонента
		CreateComponentError						= 183,
		//-----------------------------------------------------------------
		// добавить компьютер
		AddComputerNotice							= 101,
		// обновить информацию о компьютере
		UpdateComputerNotice						= 102,
		// удалить компьютер
		RemoveComputerNotice						= 103,
		// удалить компьютер навсегда
		FinalDeleteComputerNotice					= 104,
		// установка состояния компьютера
		SetComputerStateNotice						= 106,
		// начало обработки каталога
		StartDirectoryReportNotice					= 159,
		// окончание обработки каталога
		EndDirectoryReportNotice					= 160,
		// ошибка обработки каталога
		DirectoryReportError						= 161,
		// начало обработки элемента каталога
		DirectoryReportStartItemNotice				= 162,
		// окончание обработки элемента каталога
		DirectoryReportEndItemNotice				= 163,
		// ошибка при получении информации о компьютере
		GetHardwareInfoError						= 168,
		/// <summary>
		/// Same group as the hardware error at 168, numbered consecutively.
		/// </summary>
		GetSoftwareInfoError						= 169,
		GetPartionAlignmentInfoError				= 170,
		// неудавшаяся установка distinguished name
		SetDistinguishedNameWarning					= 188,
		// начало слежения за компьютерами
		ComputerOnlineStateTrackingStart			= 191,
		// окончание слежения за компьютерами
		ComputerOnlineStateTrackingEnd				= 192,
		// состояние компьтера On Line
		ComputerOnlineSetStateNotice				= 193,
		// слежения за окнчательной репликацией
		TrackFinalComputerRelicationNotice			= 195,
		// окончание удаленной репликации на одном компьютере
		FinalComputerReplicationCompletedNotice		= 196,
		// ошибка в слежении за удаленной репликацией
		TrackFinalComputerRelicationError			= 197,
		/// <summary>
		/// 208 continues the computer group although it lies after the task range.
		/// </summary>
		FinalComputerReplicationRejectedNotice		= 208,
		//------------ Сообщения об изменении состояния политик ---------------
		// создать политику
		CreatePolicyNotice							= 107,
		// обновить политику
		UpdatePolicyNotice							= 108,
		// удалить политику
		DeletePolicyNotice							= 109,
		// назначить полиику
		SubmitPolicyNotice							= 110,
		// ошибка отправки полиитик, целевой компьютер не найден
		SubmitPolicyComputerNotFoundWarning			= 111,
		// назначение политики на компьютер
		PolicySubmittingForComputerNotice			= 112,
		// политика назначена на компьютер
		PolicySubmittedForComputerNotice			= 113,
		// ошибка при назначении политик
		SubmitPoicyError							= 114,
		// связать политику с другой политикой
		LinkPolicyNotice							= 115,
		// разорвать связь с другой политикой
		UnlinkPolicyNotice							= 116,
		// создать правило
		CreateRuleNotice							= 117,
		// обновить правило
		UpdateRuleNotice							= 118,
		// удалить правило
		DeleteRuleNotice							= 119,
		// Уведомление об ошибке при удалении правила, правило не найдено
		DeleteRuleRuleNotFoundWarning				= 120,
		// назначить правило на исполнение
		AssignRuleNotice							= 121,
		// деактивировать правило
		UnassignRuleNotice							= 122,
		// Уведомление об ошибке при удалении политики, политика не найдена
		DeletePolicyPolicyNotFoundWarning			= 123,
		//-------------- Сообщения об изменении состояния стораджей -------------
		// обновление стораджа
		UpdateStorageNotice							= 124,
		// доабвление стораджа
		AddStorageNotice							= 125,
		// удаление стораджа, сторадж не найден
		RemoveStorageStorageNotFoundWarning			= 126,
		// Удаление storage
		RemoveStorageNotice							= 127,
		//-------------- Сообщения об изменении состояния заданий ---------------
		// создать задание
		CreateTaskNotice							= 128,
		// Отправить задание на исполнение
		SubmitTaskNotice							= 129,
		// отправить полиитки, связанные в задание
		SubmitPolicyTasksNotice						= 130,
		// Ошибка при отправки политик, связанных в задание
		SubmitPolicyTasksError						= 131,
		// Отмена задания
		CancelTaskNotice							= 132,
		// Пауза задания
		PauseTaskNotice								= 133,
		// Продолжить выполнение задания
		ContinueTaskNotice							= 134,
		// Неудавшееся задание
		TaskFailedError								= 135,
		// Завершенное задание
		TaskFinishedNotice							= 136,
		// ошибка при обращении Scheduler к задачам
		ResetTaskSchedulerError						= 137,
		// ошибка при обработке назначения политики
		ProcessPoliciesForScheduleRuleError			= 138,
		// ошибка при обработке политики репликации
		ProcessReplicationPolicyError				= 139,
		// начато выполнить задание
		TaskStartedNotice							= 140,
		// создано задание
		CreatingTaskNotice							= 141,
		/// <summary>
		/// 142 follows CreatingTaskNotice at 141.
		/// </summary>
		CreatedTaskNotice							= 142,
		/// <summary>
		/// 151 lies inside the replication range yet belongs to tasks.
		/// </summary>
		RefusedTaskNotice							= 151,
		// запуск таска с ожиданием перехода в нужное состояни
		WaitForTaskStateNotice						= 164,
		/// <summary>
		/// Result counterpart of 164.
		/// </summary>
		WaitForTaskStateResultNotice				= 165,
		// Задача перезапускается
		TaskRetriedNotice							= 179,
		// Задача сделала шаг назад
		TaskRevertedNotice							= 180,
		// Ошибка при попытке перезапуска задачи
		RetryTaskError								= 181,
		// Ошибка при ответе scheduler-a на запрос о запуске задачи
		SchedulerSubmitTaskError					= 182,
		// отмена перезапуска задачи
		CancelTaskRetryingNotice					= 194,
		// ошибка отправки задачи (computer is not assigned to target policy)
		SubmitPolicyTaskComputerNotAssignedToPolicy		= 199,
		// Ошибка при обработке filter условий для dynamic политик
		DynamicPolicyEvaluateComputersFilterFailed	= 200,
		//------------------ репликация ------------------
		// запро репликации
		RequestReplicaNotice						= 143,
		// ошибка репликации удаленного клиента
		ReplicateAlienComputerError					= 144,
		// ошибка распространения реплик
		DistributeReplicaError						= 145,
		// ошибка формирования композита
		BuildMergeReplicaError						= 146,
		// начало следующей сессии репликации
		NextReplicationSessionNotice				= 147,
		// начало сессии репликации
		BeginReplicationSessionNotice				= 148,
		// все запросы репликации обработаны
		ReplicationRequestsAcceptedNotice			= 149,
		// невозможно начать репликацию, компьютер не найден
		CannotBuildReplicaComputerNotFoundWarning	= 150,
		// композит реплик создан
		ReplicaMergedNotice							= 152,
		// репликация успешно завершена
		ReplicationFinishedSuccessfully				= 153,
		// ошибка реплицуирования компьютера
		ReplicateComputerError						= 154,
		// Ошибка при обработке ProcessReplicaiontRequest обработчика
		ProcessReplicaiontRequestHandlerError		= 155,
		// не выполнем репликации компютера, компьютер удален
		CannotReplicateBecauseRemovedWarning		= 156,
		// не выполнем репликации компютера, компьютер в стутсе Role Pending
		CannotReplicateBecauseRolePendingWarning	= 157,
		// не выполнем репликации компютера, выполняется выравнивание разделов
		CannotReplicateBecausePartitionAligningWarning	= 198,
		// невозможно запросить репликацию
		CannotRequestReplicaWarning					= 158,
		// Ошибка при публикации mergeclient резервной копии
		PostMergeClientReplicaError					= 187,
		// ошибка отправки реплицкационного сообщения. Компьютер в неверном состоянии
		MistimingClientWarning						= 207,
		//--------------- сообщения системы оповещения -----------------
		MailSendSuccessfull							= 171,
		/// <summary>
		/// Mail events occupy 171 to 175, together with two credential events.
		/// </summary>
		MailSendError								= 172,
		MailMessageAddToQueue						= 173,
		CredentialsManagerSetCredential				= 174,
		CredentialsManagerDeleteCredential			= 175,
		//--------------------------------------------------------------
		// ошибка потока протоколирования
		LoggedEventThreadError						= 166,
		/// <summary>
		/// Miscellaneous ids scattered across 166 to 209.
		/// </summary>
		ScriptExecuted								= 167,
		NotificationTaskRunning						= 176,
		NotificationMailMessageSended				= 177,
		UnableAddComputer							= 178,
		NotificationRuleFilterSuccess				= 184,
		DirectoryServiceOperationStart				= 185,
		DirectoryServiceOperationEnd				= 186,
		/// <summary>
		/// 209 is the highest value in the 100 range.
		/// </summary>
		DirectoryServiceOperationError				= 209,
		NotificationTaskError						= 189,
		NotificationTaskInitializationError			= 190,
		//--------------- События очистки журнала -----------------
		// Запущена задача очистки журнала событий
		EventJournalRetentionTaskStarted			= 201,
		// Завершена задача очистки журнала событий
		EventJournalRetentionTaskEnded				= 202,
		// Ошибка при выполнении задачи очистки журнала событий
		EventJournalRetentionTaskError				= 203,
		// События журнала удалены
		EventJournalRetentionEventsRemoved			= 204,
		// Ощибка при удалении событий журнала
		EventJournalRetentionRemoveEventsError		= 205,
		// Нечего удалять из журнала событий
		EventJournalRetentionNoEventsToRemove		= 206,
		// События установки
		InstallationPolicyUsernamesConflict			= 1000,
		/// <summary>
		/// Installation events use 1000 upward; gaps such as 1010 are unassigned.
		/// </summary>
		InstallationPolicyClientPathConflict		= 1001,
		RemoteCommandRunning						= 1002,
		TryingDisconnectFromShare					= 1003,
		TryingConnectToShare						= 1004,
		ReturnCode									= 1005,
		WmiComputerInfo								= 1006,
		WmiConnectionFailedOnReboot					= 1007,
		AttemptingToConnectToPipe					= 1008,
		ConnectedToPipe								= 1009,
		WaitingForServiceRunningState				= 1011,
		Copying										= 1012,
		UnableToWait								= 1014,
		ProcessGotToStop							= 1015,
		ServiceStateIs								= 1016,
		StoppingPilotChute							= 1017,
		WritingDone									= 1019,
		UnableToDeploy								= 1021,
		UnableToRemovePilotChute					= 1022,
		FrameworkReported							= 1023,
		ExcludedFromMonitoring						= 1024,
		ClientConnectionError						= 1025,
		TerminatedSuccessfully						= 1026,
		TryingToTerminate							= 1027,
		TryingToDelete								= 1028,
		DeletedSuccessfully							= 1029,
		UnableToReboot								= 1030,
		TryingToReboot								= 1031,
		ResponseGotten								= 1034,
		UnableToInvokeVerification					= 1035,
		UnableToStartRemoving						= 1036,
		WillNotBeRemoved							= 1037,
		SocketConnectionError						= 1040,
		UnableToDownloadLog							= 1041,
		LogWritten									= 1042,
		UnableToVerify								= 1045,
		WillNotBeUpdated							= 1046,
		WillNotBeInstalled							= 1047,
		ProductIsInstalled							= 1048,
		ActualUnits									= 1049,
		UnableToCompleteFramework					= 1051,
		UnableToCompleteClient						= 1052,
		UnableToInvokeFramework						= 1053,
		UnableToInvokeClient						= 1054,
		VerifyingSoftware							= 1055,
		ReplicationRequestFailed					= 1056,
		FullDeploymentRequired						= 1057,
		UnableToCopy								= 1058,
		UnableToCopyMultiple						= 1059,
		PipeConnectionError							= 1060,
		FileCopied									= 1061,
		UnableParseRoleMask							= 1062,
		CopyingFailed								= 1063,
		UnableToUninstall							= 1064,
		RebootToCompleteInstall						= 1065,
		RebootToCompleteRemove						= 1066,
		RebootToCompleteUpdate						= 1067,
		UnableToInstall								= 1068,
		UnableToRemove								= 1069,
		UnableToUpdate								= 1070,
		UnableToCompleteRuntime						= 1071,
		UnableToInvokeRuntime						= 1072,
		TryingConnectToClient						= 1073,
		InstallationCompleted						= 1074,
		UninstallationCompleted						= 1075,
		UpdateCompleted								= 1076,
		UnableToStartCopy							= 1077,
		ConnectivitySet								= 1078,
		UnableToGetUninstLog						= 1079,
		UnableToGetInstLog							= 1080,
		UnableCheckFramework						= 1081,
		VC2010RuntimeRequired						= 1082,
		ClientResetRequired							= 1083,
		NonresponsibleTarget						= 1084,
		ResponsibleTarget							= 1085,
		IgnoringForeignRule							= 1086,
		NotMember									= 1087,
		WindowsTemp									= 1088,
		UnableToGetCredentials						= 1089,
		InstallationPlanReady						= 1090,
		TryingToUninstall							= 1091,
		TryingToInstall								= 1092,
		TryingToUpdate								= 1093,
		VerificationCompletedSuccessfully			= 1094,
		VerificationCompletedWithErrors				= 1095,
		FiltersInRule								= 1096,
		RuleHasNoFilters							= 1097,
		RuleHasNoDestinations						= 1098,
		DestinationsInRule							= 1099,
		//------------ События агента ---------------
		// начало выполнения задачи агентом
		StartAgentTaskNotice						= 2000,
		// Задача агента выполнена успешно
		AgentTaskCompletedSuccessfully				= 2001,
		// Задача агента завершилась ошибкой
		AgentTaskFailed								= 2002,
		// начало резервирования MBR
		StartBackupMbrNotice						= 2003,
		// окончание резервирования MBR
		EndBackupMbrNotice							= 2004,
		// Список приложений пуст
		EmptyAgentApplicationsList					= 2005,
		// Отмена выполняюшейся задачи для отличного от текущего компьютера
		CancelForeignTaskNotice						= 2006,
		// Задача отмены выполнилась успешно 
		CancelForeignTaskCompletedSuccessfully		= 2007,
		// Задача агента завершилась ошибкой перезапуска сервиса
		AgentTaskRestartFailed						= 2008,
		// В задаче указано, что сектор томов выравнен
		PartitionAlreadyAlignedNotice				= 2009,
		// Выравнивание томов невозможно
		PartitionCannotBeAlignedNotice				= 2010,
		// Требуется перезагрузка системы
		PartitionRebootNotice						= 2011,
		// В задаче указано, что сектор томов нужно выровнять
		PartitionShouldBeAlignedNotice				= 2012,
		// Сервер не содержит разделов для выравнивания
		NoPartitionsToAlignNotice					= 2013,
		// Невозможно смонтировать виртуальный диск
		UnableToMountVirtualDisk					= 2014,
		// Невозможно размонтировать виртуальный диск
		UnableToUnmountVirtualDisk					= 2015,
		// Невозможно разобрать шаблон в правиле
		UnableToParseRuleWildcard					= 2016,
		// События запуска подсиситемы исполнения
		StartApplicationRoutine						= 2017,
		// События завершения подсиситемы исполнения
		EndApplicationRoutine						= 2018,
		// События запуска подсиситемы резервирования
		StartEngineRoutine							= 2019,
		// События завершения подсиситемы резервирования
		EndEngineRoutine							= 2020,
		// Исполнительная система не смогла обработать политику
		ApplicationCannotProcessPolicy				= 2021,
		// Невозможно выровнять сектор тома
		UnableToAlignPartition						= 2022,
		// Ошибка подтвержденной операции
		CommitedOperationFailed						= 2023,
		//------------ События агентов виртуальных машин ---------------
		IgnoredAsNotRegistered						= 2200,
		/// <summary>
		/// Virtual machine agent events occupy 2200 upward.
		/// </summary>
		UnableToBackupServer						= 2201,
		UnableToBackupVm							= 2202,
		UnableToAlignVm								= 2203,
		UnableToAlignServer							= 2204,
		UnableToGetAlignmentVm						= 2205,
		UnableToGetAlignmentServer					= 2206,
		UnableToGetVolumeInfo						= 2207,
		UnableToGetPartitionInfo					= 2208,
		UnableToGetDiskAlignmentStatus				= 2209,
		UnableParseAlignmentPath					= 2210,
		UnableToAlignDisk							= 2211,
		UnableToGetDiskInfo							= 2212,
		UnableToAlignVmAttempts						= 2213,
		UnableToGetAlignmentVmAttempts				= 2214,
		FindVmFailed								= 2215,
		ErrorOnSnapshotOp							= 2216,
		FaultToleranceDetected						= 2217,
		CbtNotSupportedForFT						= 2218,
		UnableToRemoveAlignStatusSnapshot			= 2219,
		ConnectionTimedout							= 2220,
		VmPoweredOn									= 2221,
		//------------------ StorageDS -------------
		// создать хранилище
		CreateStorageObjectNotice					= 3001,
		/// <summary>
		/// 3024 to 3026 are interleaved with the ordered block that starts at 3001.
		/// </summary>
		GetStorageAddressBuilder					= 3024,
		CreateStorageMediumError					= 3026,
		// создать объект данных
		CreateDataItemNotice						= 3002,
		// объект данных для удаления не найден
		DeleteDataItemItemNotFoundWarning			= 3003,
		// удалить объект данных
		DeleteDataItemNotice						= 3004,
		/// <summary>
		/// Data item events use 3002 to 3006.
		/// </summary>
		UpdateDataItemPropertiesNotice				= 3005,
		CompleteDataItemNotice						= 3006,
		//-----------------------------------------------
		CreateDataSessionNotice						= 3007,
		DeleteDataSessionSessionNotFoundWarning		= 3008,
		DeleteDataSessionNotice						= 3009,
		UpdateDataSessionPropertiesNotice			= 3010,
		CompleteDataSessionNotice					= 3011,
		//-----------------------------------------------
		CreateDataStreamNotice						= 3012,
		DeleteDataSteamItemNotFoundWarning			= 3013,
		DeleteDataSteamSessionNotFoundWarning		= 3014,
		DeleteDataStreamNotice						= 3015,
		DeleteDataStreamStreamNotFoundWarning		= 3016,
		UpdateDataStreamPropertiesNotice			= 3017,
		CompleteDataStreamNotice					= 3018,
		/// <summary>
		/// 3023 and 3025 belong to the stream group despite their numbers.
		/// </summary>
		CreateDataStreamContainerNotice				= 3023,
		FindParentStreamNotice						= 3025,
		//-----------------------------------------------
		CreateDataCatalogNotice						= 3019,
		DeleteDataCatalogCatalogNotFoundWarning		= 3020,
		DeleteDataCatalogNotice						= 3021,
		UpdateDataCatalogNotice						= 3022,
		//------------------ ReportDS -------------
		StartReportDocumentNotice					= 4000,
		EndReportDocumentNotice						= 4001,
		ReportDocumentError							= 4002,
		StartReportDocumentGenerateNotice			= 4003,
		EndReportDocumentGenerateNotice				= 4004,
		ReportDocumentEmtyReport					= 4005,
		//------------------ SettingsDS -------------
		CreateSettingsKeyNotice						= 5000,
		DeleteSettingsKeyNotice						= 5001,
		SetSettingsKeyValueNotice					= 5002,
		DeleteSettingsKeyValueNotice				= 5003,
		DeleteSettingsKeyKeyNotFoundWarning			= 5004,
		DeleteSettingsKeyValueKeyValueNotFoundWarning	= 5005,
	};



}
