/*
 * Captures Unity log messages into two text buffers and shows each one as a scrollable page in the
 * debug display. On singleton awake it creates the buffers and subscribes to
 * Application.logMessageReceived. Initialize then registers the "Error" and "Log" pages. Every
 * message goes into the Log buffer. Warnings, errors, asserts and exceptions also go into the
 * Error buffer. Any non-Log message switches the display to the Error page unless auto-display is
 * disabled.
 */
using System;
using System.Text;
using UnityEngine;

namespace DRAROTEC {
    public class SysDebugLog : SysSingletonBase<SysDebugLog> {

        public enum DebugLogType {
            Log,
			Error,
        }

		/// <summary>
		/// Holds one page of log text, newest entry first, capped at MaxLength characters.
		/// </summary>
		public class LogInfo {

			private StringBuilder stringBuilder_;
			public Vector2 scrollPosition = Vector2.zero;

			public LogInfo() {

                stringBuilder_ = new StringBuilder(MaxLength);
			}
			public void AddLog(LogType logType, string logString) {

				AddLog(logType, logString, null);
			}
			/// <summary>
			/// Inserts at position 0 in reverse order, so each entry reads: type header, message,
			/// "--", stack trace. Anything past 8192 characters is cut from the end, which drops
			/// the oldest text.
			/// </summary>
			public void AddLog(LogType logType, string logString, string stackTrace) {
				if (!string.IsNullOrEmpty(stackTrace)) {
                    stringBuilder_.Insert(0, stackTrace + "\n");
                    stringBuilder_.Insert(0, "--\n");
				}
                stringBuilder_.Insert(0, logString + "\n");
                stringBuilder_.Insert(0, logTypeToString_(logType) + "\n");

                if (stringBuilder_.Length > MaxLength) {
                    stringBuilder_.Length = MaxLength;
                }
			}
			public string GetLog() {

                return stringBuilder_.ToString();
			}
            /// <summary>
            /// Log, and any unlisted type, gets just "--" as its header.
            /// </summary>
            private string logTypeToString_(LogType logType) {
                switch (logType) {
                    case LogType.Error: return "--[[Error]]--";
                    case LogType.Assert: return "--[[Assert]]--";
                    case LogType.Warning: return "--[[Warning]]--";
                    case LogType.Exception: return "--[[Exception]]--";
                }
                return "--";
            }
		}

		#region private_member
		const int MaxLength = 1024 * 8;
        private int idError_;
        /// <summary>
        /// One buffer per DebugLogType value, indexed by the enum's integer value. The array is
        /// static, but OnSingletonAwake fills it.
        /// </summary>
        private static LogInfo[] logInfos_ = new LogInfo[Enum.GetValues(typeof(DebugLogType)).Length];
		#endregion

		#region public_method
        /// <summary>
        /// Must run after the singleton exists, because it reads instance to register the display
        /// pages.
        /// </summary>
        public static void Initialize() {

            instance.initialize_();
		}
		#endregion
		
		#region singleton_base_override
		protected override void OnSingletonAwake() {

			for (int i = 0; i < logInfos_.Length; ++i) {
				logInfos_[i] = new LogInfo();
			}
			Application.logMessageReceived += cbLog_;
		}
		protected override void OnSingletonDestroy() {
			Application.logMessageReceived -= cbLog_;
        }
		#endregion

		#region private_method
        private void initialize_() {

            // The Error page's id is kept so cbLog_ can jump straight to that page.
            idError_ = SysDebugDisplayManager.AddDebugDisplay("Debug Log [Error]",()=>{ instance.onGui_(DebugLogType.Error); });
            SysDebugDisplayManager.AddDebugDisplay("Debug Log [Log]", () => { instance.onGui_(DebugLogType.Log); });
        }
        private void cbLog_(string logString, string stackTrace, LogType type) {
            // Serializes changes to the shared buffers and to the display state.
            lock (this) {
                
                DebugLogType logType = LogTypeToDebugLogType(type);
                if (type == LogType.Log) {
                    if (!SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugLogDisableLogFile)) {
                        SysNativePlugin.Log(logString);
                        SysNativePlugin.Log(stackTrace);
                    }
                    // Plain log messages are cut to 1024 characters so one message cannot fill
                    // most of the 8192-character page.
                    if (logString.Length > 1024) {
                        logString = logString.Substring(0, 1024);
                    }
                    logInfos_[(int)DebugLogType.Log].AddLog(type, logString);
                }
                else if (type == LogType.Warning) {
                    if (!SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugLogDisableLogFile)) {
                        SysNativePlugin.Log(logString);
                        SysNativePlugin.Log(stackTrace);
                    }
                    logInfos_[(int)DebugLogType.Log].AddLog(type, logString);
                    logInfos_[(int)DebugLogType.Error].AddLog(type, logString);
                }
                else {
                    if (!SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugLogDisableLogFile)) {
                        SysNativePlugin.Log(logString);
                        SysNativePlugin.Log(stackTrace);
                    }
                    logInfos_[(int)DebugLogType.Log].AddLog(type, logString);
                    // Only the Error page receives stack traces, and only for errors, asserts and
                    // exceptions.
                    logInfos_[(int)DebugLogType.Error].AddLog(type, logString, stackTrace);
                }

                // Warnings map to Error as well, so they also bring up the Error page.
                if (logType != DebugLogType.Log) {
                    if (!SysDebugFlag.GetFlag(SysDebugFlagType.SysDebugLogDisableAutoDisp)) {
                        SysDebugDisplayManager.show = true;
                        SysDebugDisplayManager.currentId = idError_;
                        SysDebugFlag.SetFlag(SysDebugFlagType.SysDebugLogDisableAutoDisp, false);
                    }
                }
            }
        }
        private void onGui_(DebugLogType type) {
            GUILayout.BeginVertical();
            {
                LogInfo info = logInfos_[(int)type];
                // The scroll position is stored per LogInfo, so each page keeps its own scroll
                // offset between frames.
                info.scrollPosition = GUILayout.BeginScrollView(info.scrollPosition);
                DebugMenu.DebugGUIStyle.Label(info.GetLog(), Screen.width - 30);
                GUILayout.EndScrollView();
            }
            GUILayout.EndVertical();
		}
		private DebugLogType LogTypeToDebugLogType(LogType type) {
			if (type == LogType.Log) {
				return DebugLogType.Log;
			}
			return DebugLogType.Error;
		}
		#endregion
	}
}
