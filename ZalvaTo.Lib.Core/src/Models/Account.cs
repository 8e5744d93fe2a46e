/*
 * Holds an account's username, which callers may reassign, and a string property map that only the
 * constructor sets, stored as passed.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Models
{
    public class Account
    {
        /// <summary>
        /// Username. Can be updated.
        /// </summary>
        public virtual string Username { get; set; }

        public virtual Dictionary<string, string> Properties { get; private set; }

        public Account(string username, Dictionary<string, string> properties)
        {
            Username = username;
            Properties = properties;
        }
    }
}
