// Stand-in for the Facebook SDK sign-in (namespace Facebook.Unity): log-in succeeds on a later frame as one
// local test user.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }
        public static string UserId { get { return IsLoggedIn ? "local-test-user" : null; } }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<bool> answer)
        {
            Host.Later(() =>
            {
                IsLoggedIn = true;
                Console.WriteLine("[Facebook] logged in as local-test-user");
                answer(true);
            });
        }
    }
}
