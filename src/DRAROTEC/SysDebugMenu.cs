/*
 * Drives a navigable debug menu drawn with Unity IMGUI. SysDebugMenu keeps a stack of
 * SysDebugMenuWindow pages, with the root "Top" window at the bottom. Each frame, Back/Top header
 * buttons are drawn, then the top window's items. Both return a SysDebugMenuResult, which
 * procedureResult_ applies to the stack. Windows hold items: toggle, text, button, or child
 * window. When an item changes, OnMenuChange either runs its callback or returns a Next result
 * that pushes the child window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRAROTEC {
	public class SysDebugMenu : SysSingletonBase<SysDebugMenu> {

        /// <summary>
        /// Lets other code add items to the root window. Returns null until the singleton exists.
        /// </summary>
        public static SysDebugMenuWindow rootWindow { get { return instance != null ? instance.rootWindow_ : null; } }
		private SysDebugMenuWindow rootWindow_;
		private Stack<SysDebugMenuWindow> windows_ = new Stack<SysDebugMenuWindow>();

		#region public_method
		public static void Initialize() {

            if (instance != null) {
			    instance.initialize_();
            }
		}
		#endregion

		#region private_method
		public static string GetTitle() {

			return instance != null ? instance.getTitle_() : string.Empty;
		}
		/// <summary>
		/// Rebuilds the root window and resets the stack to hold only it. Then it registers this
		/// menu as a page of the debug display.
		/// </summary>
		public void initialize_() {

			rootWindow_ = new SysDebugMenuWindow();
			rootWindow_.title = "Top";
			windows_.Clear();
			windows_.Push(rootWindow_);
			
			SysDebugDisplayManager.AddDebugDisplay("Debug Menu", onGui_);
		}
		private void onGui_() {

			// The window is read before the header result is applied. So after Back or Top, this
			// frame still draws the old window, and its result is applied after the header's.
			SysDebugMenuWindow window = windows_.Peek();
			if (window == null) return;

			GUILayout.BeginVertical(DebugMenu.DebugGUIStyle.BoxStyle("gray"));

			SysDebugMenuResult result = onGUIHeader_();
			procedureResult_(result);

			result = window.onGUI_();

			procedureResult_(result);

			GUILayout.EndVertical();
		}
		private void procedureResult_(SysDebugMenuResult result) {
            if (result == null)return;

			switch (result.type) {
			case SysDebugMenuResultType.Back:
				// Pops only when at least two windows remain, so the root is never removed.
				if ( 2 <= windows_.Count ) {
					windows_.Pop();
				}
				break;
			case SysDebugMenuResultType.Next: windows_.Push( result.window ); break;
			case SysDebugMenuResultType.Swap: 
				// Swap replaces the top window instead of stacking a new one, so Back skips the
				// replaced page.
				windows_.Pop();
				windows_.Push( result.window );
				break;
			case SysDebugMenuResultType.Top: 
				windows_.Clear();
				if (rootWindow_ != null) {
					windows_.Push(rootWindow_);
				}
				break;
			}
		}
		/// <summary>
		/// If neither button is pressed, the result keeps the enum's default type. If both are
		/// reported pressed, Top wins because it is assigned last.
		/// </summary>
		private SysDebugMenuResult onGUIHeader_() {

			float width = Screen.width;
			SysDebugMenuResult result = new SysDebugMenuResult();

			GUILayout.BeginHorizontal();
			bool button = DebugMenu.DebugGUIStyle.Button("Back", width * 0.2f, 40);
			if (button) {
				result.type = SysDebugMenuResultType.Back;
			}
			button = DebugMenu.DebugGUIStyle.Button("Top", width * 0.2f, 40);
			if (button) {
				result.type = SysDebugMenuResultType.Top;
			}
			GUILayout.EndHorizontal();
			return result;
		}
		/// <summary>
		/// Stack.ToArray lists the top window first, so walking backward builds the path from root
		/// to current, e.g. "Top / Graphics / " with a trailing separator.
		/// </summary>
		private string getTitle_() {
		
		    string title = string.Empty;
    		SysDebugMenuWindow[] array = this.windows_.ToArray();
	    	for ( int i = array.Length - 1; 0 <= i; i-- ) {
		    	title += array[i].title;
			    title += " / ";
		    }
		    return title;
		}
		#endregion
	}

    public class SysDebugMenuResult {

        public SysDebugMenuResultType type;
        public SysDebugMenuWindow window;

        /// <summary>
        /// Returns a new instance on each access, with default type and a null window.
        /// </summary>
        public static SysDebugMenuResult None { get { return new SysDebugMenuResult();} }
    }

    /// <summary>
    /// One menu item. type decides which of boolValue, stringValue or subWindow is used, and
    /// userParam is free caller data for lookups.
    /// </summary>
    public class SysDebugMenuInfo {

        public SysDebugMenuItemType type;
        public string title;
        public bool boolValue;
        public string stringValue;
        public SysDebugMenuWindow subWindow;
        public Action<SysDebugMenuInfo> callback;
        public object userParam;
    }

    public class SysDebugMenuWindow {
    
        private string title_;
        private List<SysDebugMenuInfo> infos_ = new List<SysDebugMenuInfo>();

        #region public_method
        public string title { get { return title_;} set {title_ = value;} }

        public SysDebugMenuInfo AddToggle(string title, Action<SysDebugMenuInfo> callback = null, bool defaultToggle = false, object userParam = null) {
            SysDebugMenuInfo info = new SysDebugMenuInfo();
            info.type = SysDebugMenuItemType.ToggleValue;
            info.title = title;
            info.boolValue = defaultToggle;
            info.callback = callback;
            info.userParam = userParam;
            infos_.Add(info);
            return info;
        }
        public SysDebugMenuInfo AddText(string title, Action<SysDebugMenuInfo> callback = null, string defaultText = "", object userParam = null) {
            SysDebugMenuInfo info = new SysDebugMenuInfo() { type = SysDebugMenuItemType.TextValue, title = title, stringValue = defaultText, callback = callback, userParam = userParam };
            infos_.Add(info);
            return info;
        }
        public SysDebugMenuInfo AddButton(string title, Action<SysDebugMenuInfo> callback = null, object userParam = null) {
            SysDebugMenuInfo info = new SysDebugMenuInfo() { type = SysDebugMenuItemType.ButtonValue, title = title, callback = callback, userParam = userParam };
            infos_.Add(info);
            return info;
        }
        public SysDebugMenuInfo AddChildWindow(string title, SysDebugMenuWindow subWindow, object userParam = null) {
            SysDebugMenuInfo info = new SysDebugMenuInfo() { type = SysDebugMenuItemType.ChildWindow, title = title, subWindow = subWindow, userParam = userParam };
            infos_.Add(info);
            return info;
        }
        public void Remove(SysDebugMenuInfo info) {
            infos_.Remove(info);
        }

        /// <summary>
        /// The default comparer is reference equality, because both operands are typed object.
        /// </summary>
        public SysDebugMenuInfo FindByUserParam(object userParam) {

            return this.FindByUserParam(userParam, (a,b) => { return a == b; });
        }
        /// <summary>
        /// Depth-first search. Items that have a sub-window are not compared themselves; only their
        /// sub-window's items are searched.
        /// </summary>
        public SysDebugMenuInfo FindByUserParam(object userParam, Func<object, object, bool> comparer) {

            foreach (SysDebugMenuInfo info in infos_) {
                
                if (info.subWindow != null) {
                    SysDebugMenuInfo ret = info.subWindow.FindByUserParam(userParam, comparer);
                    if (ret != null)return ret;
                }
                else if (comparer(info.userParam, userParam)) {
                    return info;
                }
            }
            return null;
        }
        /// <summary>
        /// Depth-first search, first match wins. An item's own title is checked before its
        /// sub-window's items.
        /// </summary>
        public SysDebugMenuInfo FindByTitle(string title) {

            foreach (SysDebugMenuInfo info in infos_) {
                
                if (info.title == title) {
                    return info;
                }
                if (info.subWindow != null) {
                    SysDebugMenuInfo ret = info.subWindow.FindByTitle(title);
                    if (ret != null) return ret;
                }
            }
            return null;
        }
        #endregion

        #region private_method
        public SysDebugMenuResult onGUI_() {

            // Defaults to no navigation for this window. If several items change in one frame, the
            // last change's result wins.
            SysDebugMenuResult result = new SysDebugMenuResult() { window = this };
            float width = Screen.width - 20;
            // Toggle and button items share the debug display's item height. Text fields use a
            // fixed height of 30.
            float height = SysDebugDisplayManager.itemHeight;

            GUILayout.BeginVertical(DebugMenu.DebugGUIStyle.BoxStyle("gray"));
            {
                DebugMenu.DebugGUIStyle.LabelLarge(SysDebugMenu.GetTitle(), width);

                foreach (SysDebugMenuInfo info in infos_) {

                    switch (info.type) {

                        case SysDebugMenuItemType.ToggleValue:
                            {
                                bool newToggle = DebugMenu.DebugGUIStyle.Toggle(info.boolValue, info.title, width, height);
                                // The new value is stored before OnMenuChange, so the callback
                                // sees the updated toggle state.
                                if (info.boolValue != newToggle) {
                                    info.boolValue = newToggle;
                                    result = OnMenuChange(info);
                                }
                            }
                            break;

                        case SysDebugMenuItemType.TextValue:
                            {
                                string text;
                                GUILayout.BeginHorizontal();
                                {
                                    DebugMenu.DebugGUIStyle.Label(info.title, width * 0.25f);
                                    text = DebugMenu.DebugGUIStyle.TextField(info.stringValue, width * 0.75f, 30);
                                }
                                GUILayout.EndHorizontal();
                                // A text item's callback fires on every frame in which the field's
                                // text changed.
                                if (info.stringValue != text) {
                                    info.stringValue = text;
                                    result = OnMenuChange(info);
                                }
                            }
                            break;

                        case SysDebugMenuItemType.ButtonValue:
                            {
                                bool button = DebugMenu.DebugGUIStyle.Button(info.title, width, height);
                                if (button) {
                                    result = OnMenuChange(info);
                                }
                            }
                            break;

                        case SysDebugMenuItemType.ChildWindow:
                            {
                                bool button = DebugMenu.DebugGUIStyle.Button(info.title, width, height);
                                if (button) {
                                    result = OnMenuChange(info);
                                }
                            }
                            break;
                    }
                }
            }
            GUILayout.EndVertical();

            return result;
        }
        /// <summary>
        /// The method is virtual, so a subclass can return a different result, such as Swap or Top.
        /// </summary>
        protected virtual SysDebugMenuResult OnMenuChange(SysDebugMenuInfo info) {

            SysDebugMenuResult result = new SysDebugMenuResult() { window = this };

            switch (info.type) {
                
                case SysDebugMenuItemType.ChildWindow:
                    result.type = SysDebugMenuResultType.Next;
                    result.window = info.subWindow;
                    // The child window takes the item's title, so the breadcrumb from GetTitle
                    // shows the button label.
                    result.window.title = info.title;
                    break;
                
                default: 
                    if (info.callback != null) {
                        info.callback(info);
                    }
                    break;
            }

            return result;
        }
        #endregion

    }
}
