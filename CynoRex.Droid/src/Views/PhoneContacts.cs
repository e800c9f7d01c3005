using System;
using System.Collections.Generic;
using Android.Content;
using Android.Provider;

namespace CynoRex.Droid.Views
{
    /// <summary>
    /// The phone's contacts, read from its contacts provider a row per phone number; each contacts screen fills the list its
    /// adapter binds from them when it opens.
    /// </summary>
    public static class PhoneContacts
    {
        /// <summary>Empties the list and adds row(contact id, name, number) for each number on the phone; returns the list.</summary>
        public static List<T> Read<T>(Context context, List<T> list, Func<long, string, string, T> row)
        {
            list.Clear();
            var cursor = context.ContentResolver.Query(ContactsContract.CommonDataKinds.Phone.ContentUri, null, null, null, null);
            while (cursor.MoveToNext())
            {
                list.Add(row(cursor.GetLong(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.ContactId)),
                    cursor.GetString(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.InterfaceConsts.DisplayName)),
                    cursor.GetString(cursor.GetColumnIndex(ContactsContract.CommonDataKinds.Phone.Number))));
            }
            cursor.Close();
            return list;
        }
    }
}
