/*
 * Lists the administrators from the HTTP settings as one RoleModel per user name.
 */
using System.Collections.Generic;
using System.Web;
using obderio.Web.Configuration;

namespace obderio.Models.Settings
{
    public class RoleModel
    {
        public string UserName { get; set; }
        public RoleModel(string userName)
        {
            UserName = userName;
        }
    }

    public class RoleManager
    {
        public List<RoleModel> RoleCollection { get; set; }

        public RoleManager(IHttpSettings settings)
        {
            RoleCollection = new List<RoleModel>();

            // A missing admins list leaves the collection empty rather than null.
            if( settings.AdminsList == null ) return;

            foreach (var userName in settings.AdminsList) 
            {
                RoleCollection.Add(new RoleModel(userName));
            }
        }

        /// <summary>
        /// Starts with an empty collection when no settings are given.
        /// </summary>
        public RoleManager()
        {
            RoleCollection = new List<RoleModel>();
        }
    }
}
