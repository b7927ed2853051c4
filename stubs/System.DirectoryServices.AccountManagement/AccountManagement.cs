// Stand-in for System.DirectoryServices.AccountManagement (Mono has none) over a directory that is
// the sign-in stand-in's users file: appSettings "Basic.Users", mapped inside the web root.
// <users><user name="CONSOLE\admin" password="..."><role name="FaxAdmins"/></user></users>:
// each role name is a group, and its members are the users that hold that role.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Web;
using System.Xml;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Domain = 1
    }

    public class PrincipalContext
    {
        /// <summary>Every context type reads the same users file.</summary>
        public PrincipalContext(ContextType contextType)
        {
        }

        internal XmlDocument LoadUsers()
        {
            XmlDocument users = new XmlDocument();
            users.XmlResolver = null;
            users.Load(HttpContext.Current.Request.MapPath(ConfigurationManager.AppSettings["Basic.Users"]));
            return users;
        }
    }

    public class Principal
    {
        internal Principal(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        /// <summary>The account name without its domain: the part after the backslash.</summary>
        public string SamAccountName
        {
            get { return Name.Substring(Name.IndexOf('\\') + 1); }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class GroupPrincipal : Principal
    {
        private readonly List<Principal> members;

        private GroupPrincipal(string name, List<Principal> members) : base(name)
        {
            this.members = members;
        }

        public IEnumerable<Principal> Members
        {
            get { return members; }
        }

        /// <summary>The group of that name, or null when no user holds such a role.</summary>
        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            List<Principal> members = new List<Principal>();
            string groupName = null;
            foreach (XmlElement role in context.LoadUsers().SelectNodes("/users/user/role"))
            {
                if (string.Equals(role.GetAttribute("name"), identityValue, StringComparison.OrdinalIgnoreCase))
                {
                    groupName = role.GetAttribute("name");
                    members.Add(new Principal(((XmlElement)role.ParentNode).GetAttribute("name")));
                }
            }
            return groupName == null ? null : new GroupPrincipal(groupName, members);
        }
    }
}
