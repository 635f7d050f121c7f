/*
 * Role provider that reports every user as an administrator from GetRolesForUser. IsUserInRole
 * ignores both the user and the role, and answers true only for local requests or when an app
 * setting allows remote access. Most of the other members throw NotImplementedException.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Configuration;
using ixrinia.Utilities;

namespace obderio.Web.RoleProviders
{
    public class NullRoleProvider : RoleProvider
    {
        /// <summary>
        /// GetRolesForUser returns this name, and it matches the "Administrators" literal that the
        /// action filter and the user route constraint check.
        /// </summary>
        public const string AdminRoleName = "Administrators";

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            throw new NotImplementedException();
        }

        public override string ApplicationName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override void CreateRole(string roleName)
        {
            throw new NotImplementedException();
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            throw new NotImplementedException();
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            throw new NotImplementedException();
        }

        public override string[] GetAllRoles()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the admin role for any username without checking the request or the setting, so
        /// it can grant more than IsUserInRole does.
        /// </summary>
        public override string[] GetRolesForUser(string username)
        {
            return new[]
            {
                AdminRoleName
            };
        }

        public override string[] GetUsersInRole(string roleName)
        {
            // Always empty, whatever roleName is.
            return new string[0];
        }

        /// <summary>
        /// Reads the app setting again on every access. When TryGetBoolean reports no value, the
        /// result is false whatever it wrote to the out variable.
        /// </summary>
        public bool AllowsRemoteAccessToSettings
        {
            get
            {
                bool allowsRemoteAccessToSettings;
                bool propertyValueRetrieved = ConfigurationManager.AppSettings.TryGetBoolean(
                    "NullProviderAllowsRemoteAccessToSettings",
                    out allowsRemoteAccessToSettings);
                bool allowsRemoteAccess = propertyValueRetrieved && allowsRemoteAccessToSettings;
                HttpContext.Current.Trace.Write($"NullRoleProvider.AllowsRemoteAccessToSettings={allowsRemoteAccess}");
                return allowsRemoteAccess;
            }
        }

        /// <summary>
        /// The answer is true for any username and any roleName when the setting allows it. Because
        /// of short-circuit evaluation, Request.IsLocal is read only when the setting yields false.
        /// </summary>
        public override bool IsUserInRole(string username, string roleName)
        {
            bool answer = AllowsRemoteAccessToSettings || HttpContext.Current.Request.IsLocal;
            HttpContext.Current.Trace.Write($"NullRoleProvider.IsUserInRole({username}, {roleName}) Returns({answer})");
            return answer;
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            throw new NotImplementedException();
        }

        public override bool RoleExists(string roleName)
        {
            throw new NotImplementedException();
        }
    }
}
