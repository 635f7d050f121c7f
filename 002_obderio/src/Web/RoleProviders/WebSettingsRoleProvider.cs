/*
 * Role provider that knows only the "Administrators" role and treats a user as its member when the
 * exact username appears in AdminsList from the HTTP settings. The settings come from an
 * IConfigurationProvider that the MVC dependency resolver supplies at construction, and the list
 * is read again on every role query. Queries for any other role report no members and no
 * membership, and the role-management members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.Mvc;
using obderio.Web.Configuration;

namespace obderio.Web.RoleProviders
{
    public class WebSettingsRoleProvider : RoleProvider
    {
        public const string AdminRoleName = "Administrators";

        /// <summary>
        /// Resolved once in the constructor and never reassigned.
        /// </summary>
        private IConfigurationProvider ConfigurationProvider { get; }

        /// <summary>
        /// Evaluated on each use rather than cached in this class.
        /// </summary>
        private IHttpSettings Settings => this.ConfigurationProvider.Settings;

        /// <summary>
        /// DependencyResolver.Current must already serve IConfigurationProvider when the provider
        /// is created; if it returns null, construction fails with InvalidOperationException.
        /// </summary>
        public WebSettingsRoleProvider()
        {
            this.ConfigurationProvider =
                DependencyResolver.Current.GetService<IConfigurationProvider>()
                ?? throw new InvalidOperationException("Service not found: 'IConfigurationProvider'.");
        }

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

        public override string[] GetRolesForUser(string username)
        {
            HttpContext.Current.Trace.Write("WebSettingsRoleProvider.GetRolsForUser(" + username + ") Entered");
            // List<string>.Contains uses default string equality, which is ordinal and
            // case-sensitive, so "admin" does not match a listed "Admin".
            var listOfAdmins = new List<string>(this.Settings.AdminsList);
            if (listOfAdmins.Contains(username))
            {
                HttpContext.Current.Trace.Write("WebSettingsRoleProvider.GetRolsForUser(" + username + ") returning Administrators");
                return new[] { AdminRoleName };
            }
            // A user not in the list gets an empty array, not null.
            return new string[0];
        }

        public override string[] GetUsersInRole(string roleName)
        {
            HttpContext.Current.Trace.Write("WebSettingsRoleProvider.GetUsersInRole(" + roleName + ") Entered");

            // The comparison is case-sensitive, so "administrators" yields an empty array.
            if (roleName != AdminRoleName)
            {
                return new string[0];
            }
            // Only when roleName is exactly AdminRoleName are the configured names returned; the
            // joined string exists only for the trace message.
            var admins = this.Settings.AdminsList;
            var adminNames = String.Join(";", admins);
            HttpContext.Current.Trace.Write("WebSettingsRoleProvider.GetUsersInRole(" + roleName + ") returning " + adminNames);
            return admins;
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            HttpContext.Current.Trace.Write("WebSettingsRoleProvider.IsUserInRole(" + username + ", " + roleName + ") Entered");
            // Any role other than AdminRoleName is false before the list is read.
            if (roleName != AdminRoleName)
            {
                return false;
            }

            var listOfAdmins = new List<string>(this.Settings.AdminsList);
            var answer = listOfAdmins.Contains(username);
            HttpContext.Current.Trace.Write($"WebSettingsRoleProvider.IsUserInRole({username}, {roleName}) returning {answer}");
            return listOfAdmins.Contains(username);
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
