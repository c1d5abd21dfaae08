/*
 * Looks up strings in the running application's resources, falling back to an empty string. A
 * second method hands out a new, empty dictionary for the business logic layer.
 */
using System.Collections.Generic;
using System.Windows;
using System.Resources;
using Home.DialogBox;


namespace Home.Common
{
    public static class ResourceDictionaryHelper
    {
        #region 設定・リソースファイルへのアクセスメソッド群

        /// <summary>
        /// 指定したリソースキーの文字列値をアプリケーション実行時リソースから取得する
        /// 未定義の場合は空文字を返す
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        public static string GetResourceString(string resourceKey)
        {
            // TryFindResource returns null instead of throwing when the key is not found.
            object resObj = Application.Current.TryFindResource(resourceKey);

            if( resObj == null )
                return string.Empty;

            // A resource that exists but is not a string also yields an empty string.
            return ( resObj as string ) ?? string.Empty;
        }


        /// <summary>
        /// BusinessLogicLayer(static) の文字列リソースを取得する。
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetBusinessLogicStringResources()
        {
            // A fresh empty dictionary is returned on each call, so callers can change it without
            // affecting other callers.
            return new Dictionary<string, string>();
        }
        #endregion
    }
}
