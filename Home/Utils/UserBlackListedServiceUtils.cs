/*
 * Looks up, for the current user, the blacklist entry that matches a given functionality in a
 * static list that other code must fill before the lookup can find anything.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using BusinessEntities.TransverseEntities;

namespace Home.Utils
{
    public class UserBlackListedServiceUtils
    {

        public static List<UserBlackListed> BlackListInfoOfCurrentUser { get; set; }

        public static KeyValuePair<BlackListType, string>? GetBlackListInfoOfCurrentUserByFunctionality(BlackListFunctionality fonctionality)
        {
            KeyValuePair<BlackListType, string>? blackListInfo = null;
            if (BlackListInfoOfCurrentUser != null)
            {
                // Only the first entry with that functionality counts; later duplicates are
                // ignored.
                var blackListItem = BlackListInfoOfCurrentUser.Where(bl => bl.Fonctionality == fonctionality).FirstOrDefault();
                if (blackListItem != null)
                {
                    blackListInfo = new KeyValuePair<BlackListType, string>(blackListItem.Type, blackListItem.Message);
                }

            }
            // Null when the list is unset or has no matching entry.
            return blackListInfo;
        }

    }
}
