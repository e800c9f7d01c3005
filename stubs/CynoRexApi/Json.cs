// Stands in for the app's backend web API: reads request bodies and builds the response envelope
// that every client model shares (IsSuccessful, SuccessMessage, ErrorMessage).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace CynoRexApi
{
    public static class Json
    {
        /// <summary>The value posted under name (any casing), as text; "" when missing or null.</summary>
        public static string Text(this JsonObject body, string name)
        {
            foreach (var pair in body)
                if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    return pair.Value?.ToString().Trim() ?? "";
            return "";
        }

        public static int Int(this JsonObject body, string name)
        {
            return int.TryParse(body.Text(name), out int value) ? value : 0;
        }

        /// <summary>The SuccessResult shape; the ForgotPin callers read the same first three names.</summary>
        public static object Ok(string message, int newId = 0)
        {
            return new { IsSuccessful = true, SuccessMessage = message, ErrorMessage = "", NewID = newId, FileUrl = "" };
        }

        public static object Fail(string error)
        {
            return new { IsSuccessful = false, SuccessMessage = "", ErrorMessage = error, NewID = 0, FileUrl = "" };
        }

        /// <summary>The envelope with one list under the name the client reads; never missing.</summary>
        public static object List(string listName, object items, string error = "")
        {
            return new Dictionary<string, object>
            {
                ["IsSuccessful"] = error == "",
                ["SuccessMessage"] = error == "" ? "Success" : "",
                ["ErrorMessage"] = error,
                [listName] = items,
            };
        }
    }
}
