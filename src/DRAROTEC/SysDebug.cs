using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// デバッグ機能
	/// </summary>
    public class SysDebug
    {
        private const int MAX_LENGTH = 1048576;//(1024 * 1024) = 1 MB

        // ---------------------------------------------------------------
        #region ログ

        /// <summary>
        /// ログ
        /// </summary>
        /// <param name="message"></param>
        public static void Log(string message, params object[] args)
        {
        }
        /// <summary>
        /// ワーニングログ
        /// </summary>
        /// <param name="message"></param>
        public static void LogWarning(string message, params object[] args)
        {
        }

        /// <summary>
        /// エラーログ
        /// </summary>
        /// <param name="message"></param>
        public static void LogError(string message, params object[] args)
        {
        }

        #endregion

        // ---------------------------------------------------------------
        #region Assert && Verify

        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="cond">条件式</param>
        public static bool Verify(bool cond)
        {
            // Returns the condition unchanged, so a caller can guard with if
            // (!SysDebug.Verify(...)) return; and the guard works in every build.
            return cond;
        }

        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="cond">条件式</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static bool Verify(bool cond, string message, params object[] args)
        {
            // message and args are not read here, yet the caller builds them on every call, since
            // nothing removes these calls at compile time.
            return cond;
        }
        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="obj">条件式</param>
        public static bool VerifyNotNull(object obj)
        {
            // The parameter is typed object, so this is a plain reference test: a destroyed
            // UnityEngine.Object still counts as non-null here because Unity's overloaded == is
            // not used.
            return obj != null;
        }
        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="obj">条件式</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static bool VerifyNotNull(object obj, string message, params object[] args)
        {
            // Same reference test as the overload above; message and args are ignored.
            return obj != null;
        }

        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static bool VerifyRange(int value, int min, int max)
        {
            // Both bounds are inclusive: VerifyRange(5, 0, 5) is true, VerifyRange(6, 0, 5) false.
            // With min greater than max every value fails.
            return min <= value && value <= max;
        }
        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static bool VerifyRange(int value, int min, int max, string message, params object[] args)
        {
            // Same inclusive test as the overload above; message and args are ignored.
            return min <= value && value <= max;
        }

        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static bool VerifyRange(float value, float min, float max)
        {
            // Inclusive at both ends. NaN fails every comparison, so a NaN value or bound returns
            // false.
            return (min <= value && value <= max);
        }
        /// <summary>
        /// リリースビルドでも失敗を通知したいアサート
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static bool VerifyRange(float value, float min, float max, string message, params object[] args)
        {
            // Same test as the float overload above, including the NaN case.
            return (min <= value && value <= max);
        }

        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="cond">条件式</param>
        public static void Assert(bool cond)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="cond">条件式</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static void Assert(bool cond, string message, params object[] args)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="obj">条件式</param>
        public static void AssertNotNull(object obj)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="obj">条件式</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static void AssertNotNull(object obj, string message, params object[] args)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static void AssertRange(int value, int min, int max)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static void AssertRange(int value, int min, int max, string message, params object[] args)
        {
        }


        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public static void AssertRange(float value, float min, float max)
        {
        }
        /// <summary>
        /// リリースビルドでは削除される Assert
        /// 
        /// 使用されるタイミング:
        ///   値が確実に条件を通過する必要がある箇所に利用。
        ///   入力値がテキストコードなどの場合はこちらではなく Assert を利用すべし。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="message">メッセージ</param>
        /// <param name="args">追加引数</param>
        public static void AssertRange(float value, float min, float max, string message, params object[] args)
        {
        }

        #endregion

        // ---------------------------------------------------------------
        // ダンプ関連

        #region ダンプ関連

        /// <summary>
        /// オブジェクトのダンプ
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="names"></param>
        /// <returns></returns>
        public static string DumpValues(object obj, string[] names)
        {
            // Always empty whatever obj and names hold; callers get no field text back.
            return string.Empty;
        }
        /// <summary>
        /// オブジェクトのダンプ
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string DumpValues(object obj)
        {
            // Always empty, like the overload above.
            return string.Empty;
        }

        /// <summary>
        /// 現在のスタックトレースを表示
        /// </summary>
        /// <returns></returns>
        public static string StackInfo()
        {
            // Always empty; no stack is captured.
            return string.Empty;
        }

        #endregion
    }
}
