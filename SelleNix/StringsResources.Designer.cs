namespace SelleNix {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством "StronglyTypedResourceBuilder"
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StringsResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System
            .Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StringsResources() {
        }
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelleNix.StringsResources", typeof(StringsResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddRecordFolderTitle {
            get {
                return ResourceManager.GetString("AddRecordFolderTitle", resourceCulture);
            }
        }
        
        public static string AlarmRuleActiveText {
            get {
                return ResourceManager.GetString("AlarmRuleActiveText", resourceCulture);
            }
        }
        
        public static string AlarmRuleEditView_ExistChannelForRule {
            get {
                return ResourceManager.GetString("AlarmRuleEditView_ExistChannelForRule", resourceCulture);
            }
        }
        
        public static string AlarmRuleEditView_ExistTypeForRule {
            get {
                return ResourceManager.GetString("AlarmRuleEditView_ExistTypeForRule", resourceCulture);
            }
        }
        
        public static string AlarmRulePassiveText {
            get {
                return ResourceManager.GetString("AlarmRulePassiveText", resourceCulture);
            }
        }
        
        public static string ArchiveFolderSameAsApplicationDirectory {
            get {
                return ResourceManager.GetString("ArchiveFolderSameAsApplicationDirectory", resourceCulture);
            }
        }
        
        public static string ArchiveFolderSameAsSnapshotDirectory {
            get {
                return ResourceManager.GetString("ArchiveFolderSameAsSnapshotDirectory", resourceCulture);
            }
        }
        
        public static string CancelButtonText {
            get {
                return ResourceManager.GetString("CancelButtonText", resourceCulture);
            }
        }
        
        public static string ContinueButtonText {
            get {
                return ResourceManager.GetString("ContinueButtonText", resourceCulture);
            }
        }
        
        public static string DatabaseVersionsAreDifferentText {
            get {
                return ResourceManager.GetString("DatabaseVersionsAreDifferentText", resourceCulture);
            }
        }
        
        public static string DeleteButtonText {
            get {
                return ResourceManager.GetString("DeleteButtonText", resourceCulture);
            }
        }
        
        public static string DeleteScheduleQuestionDialogText {
            get {
                return ResourceManager.GetString("DeleteScheduleQuestionDialogText", resourceCulture);
            }
        }
        
        public static string DeleteScheduleQuestionDialogTitle {
            get {
                return ResourceManager.GetString("DeleteScheduleQuestionDialogTitle", resourceCulture);
            }
        }
        
        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        public static string FolderAlreadyAddedMessage {
            get {
                return ResourceManager.GetString("FolderAlreadyAddedMessage", resourceCulture);
            }
        }
        
        public static string FolderIsSubFolderMessage {
            get {
                return ResourceManager.GetString("FolderIsSubFolderMessage", resourceCulture);
            }
        }
        
        public static string FolderNotFoundMessage {
            get {
                return ResourceManager.GetString("FolderNotFoundMessage", resourceCulture);
            }
        }
        
        public static string NoRightsWriteToFolder {
            get {
                return ResourceManager.GetString("NoRightsWriteToFolder", resourceCulture);
            }
        }
        
        public static string NotEnoughPrivileges {
            get {
                return ResourceManager.GetString("NotEnoughPrivileges", resourceCulture);
            }
        }
        
        public static string RecordFolderNotEmptyMessage {
            get {
                return ResourceManager.GetString("RecordFolderNotEmptyMessage", resourceCulture);
            }
        }
        
        public static string RecordFolderSizeLargerThanQuotaMessage {
            get {
                return ResourceManager.GetString("RecordFolderSizeLargerThanQuotaMessage", resourceCulture);
            }
        }
        
        public static string Recording {
            get {
                return ResourceManager.GetString("Recording", resourceCulture);
            }
        }
        
        public static string RestrictionSelectedDiskVolume {
            get {
                return ResourceManager.GetString("RestrictionSelectedDiskVolume", resourceCulture);
            }
        }
        
        public static string SaveButtonText {
            get {
                return ResourceManager.GetString("SaveButtonText", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_AddFullIntervalToSelectedSchedule {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_AddFullIntervalToSelectedSchedule", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromFriday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromFriday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromHoliday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromHoliday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromMonday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromMonday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromSaturday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromSaturday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromSunday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromSunday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromThursday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromThursday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromTuesday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromTuesday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleFromWednesday {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleFromWednesday", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleToAllDays {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleToAllDays", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_CopySelectedDailyScheduleToAllDaysAndHolidays {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_CopySelectedDailyScheduleToAllDaysAndHolidays", resourceCulture);
            }
        }
        
        public static string ScheduleCopyMode_ResetSelectedDailySchedule {
            get {
                return ResourceManager.GetString("ScheduleCopyMode_ResetSelectedDailySchedule", resourceCulture);
            }
        }
        
        public static string ScheduleNotDeletedText {
            get {
                return ResourceManager.GetString("ScheduleNotDeletedText", resourceCulture);
            }
        }
        
        public static string SurveillanceCellControl_OnChannelStateChanged_Видео_недоступно {
            get {
                return ResourceManager.GetString("SurveillanceCellControl_OnChannelStateChanged_Видео_недоступно", resourceCulture);
            }
        }
        
        public static string SurveillanceCellControl_OnChannelStateChanged_Попытка_получения_видео {
            get {
                return ResourceManager.GetString("SurveillanceCellControl_OnChannelStateChanged_Попытка_получения_видео", resourceCulture);
            }
        }
        
        public static string WarningTitleText {
            get {
                return ResourceManager.GetString("WarningTitleText", resourceCulture);
            }
        }
        
        public static string WrongArchiveSpaceValueToolTipText {
            get {
                return ResourceManager.GetString("WrongArchiveSpaceValueToolTipText", resourceCulture);
            }
        }
        
        public static string YesButtonText {
            get {
                return ResourceManager.GetString("YesButtonText", resourceCulture);
            }
        }
    }
}
