/*
 * Builds an HTML diagnostic report of the server, the signed-in Windows user and the saved XML
 * configuration, and from it sets the session's role and database connection. On first load,
 * config values fill the fields, the user is matched against operator and then admin groups, both
 * locally and in the domain, and the result goes into Session["userisadmin"] for the master page's
 * menu. That flag picks the credentials, decrypted by the AES helpers, for the connection string
 * stored in Session["cstr"], which is then opened to read Session["version"]. Once the config file
 * exists, only sessions already flagged admin may load the page.
 */
namespace garbeLio
{
  using System;
  using System.Security;
  using System.Security.Principal;
  using System.Security.Cryptography;
  using System.Net.NetworkInformation;
  using System.IO;
  using System.Data;
  using System.Data.SqlClient;
  using System.Text;
  using System.Xml;
  using System.DirectoryServices;
  using System.DirectoryServices.ActiveDirectory;
  using System.DirectoryServices.AccountManagement;
  using System.Web;
  using System.Web.Configuration;
  using System.Web.Hosting;
  using System.Web.Security;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using System.Web.UI.WebControls.WebParts;
  using System.Web.UI.HtmlControls;

  using AjaxControlToolkit;

  using Telerik.Web.UI;

  public class _test : System.Web.UI.Page
  {
    protected Panel pnlWizardForm;
    protected Panel pnlFormContainer;
    protected Panel pnlGrid;
    protected RadTabStrip RadTabStrip2;
    protected Panel pnlGridspacer;
    protected Panel pnlGrid1;
    protected Label lblerror;
    protected RoundedCornersExtender rce2;
    protected Footer Footer;

    protected void Page_Load(object sender, EventArgs e)
    {
      // Once a configuration is saved, only an admin may read it here.
      if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")) && !string.Equals(Session["userisadmin"] as string, "True"))
      {
        // Redirect with a URL alone ends the response, so none of the report below is built for
        // this request.
        Response.Redirect("default.aspx?");
      }
      // The report is built only on the first load; postbacks leave the label holding what view
      // state restored.
      if (!Page.IsPostBack)
      {
        // This is a three-valued string: an operator match sets "False" and an admin match sets
        // "True". The master page, the credential choice and the connection attempt all branch on
        // these exact values.
        String userisadmin = "UNKNOWN USER";

        string test = "";
        test += "URL: http://" + Request.ServerVariables["SERVER_NAME"]+"/<br />";
        test += "SERVER_SOFTWARE: " + Request.ServerVariables["SERVER_SOFTWARE"] + "<br />";
        string domainname = IPGlobalProperties.GetIPGlobalProperties().DomainName;
        test += "DOMAIN: " + domainname + "<br />";
        string _loginname = User.Identity.Name.Replace(@"\", @"/");
        test += "LOGIN_NAME: " + _loginname + "<br />";
        // This only reports whether an earlier request in this session already stored a connection
        // string; this request overwrites it further down.
        if (Session["cstr"] == null)
        {
          test += "CSTR: NOT CONSTRUCTED YET<br />";
        }
        else
        {
          test += "CSTR: SET ON DEFAULT<br />";
        }

        Session["loginname"] = _loginname;

        if (File.Exists(Server.MapPath("~/pririLio_webconfig.xml")))
        {
          test += "CONFIG XML: EXISTS<br />";
          // Every element read below must exist under the config root: a missing one leaves node
          // null, and InnerText then throws outside any catch.
          XmlDocument doc = new XmlDocument();
          doc.Load(Server.MapPath("~/pririLio_webconfig.xml"));
          XmlNode node;
          node = doc.SelectSingleNode("config/SQLServerAdmin_Username");
          SQLServerAdmin_Username = node.InnerText;
          test += "SQLServerAdmin_Username: " + SQLServerAdmin_Username + "<br />";
          node = doc.SelectSingleNode("config/SQLServerAdmin_Password");
          SQLServerAdmin_Password = node.InnerText;
          test += "SQLServerAdmin_Password: " + SQLServerAdmin_Password + "<br />";
          node = doc.SelectSingleNode("config/SQLServerUser_Username");
          SQLServerUser_Username = node.InnerText;
          test += "SQLServerUser_Username: " + SQLServerUser_Username + "<br />";
          node = doc.SelectSingleNode("config/SQLServerUser_Password");
          SQLServerUser_Password = node.InnerText;
          test += "SQLServerUser_Password: " + SQLServerUser_Password + "<br />";
          node = doc.SelectSingleNode("config/SQLServerHostName");
          SQLServerHostName = node.InnerText;
          test += "SQLServerHostName: " + SQLServerHostName + "<br />";
          node = doc.SelectSingleNode("config/SQLServerPort");
          SQLServerPort = node.InnerText;
          test += "SQLServerPort: " + SQLServerPort + "<br />";
          node = doc.SelectSingleNode("config/SQLServerCatalogue");
          SQLServerCatalogue = node.InnerText;
          test += "SQLServerCatalogue: " + SQLServerCatalogue + "<br />";
          node = doc.SelectSingleNode("config/SQLServerCatalogueArchive");
          SQLServerCatalogueArchive = node.InnerText;
          test += "SQLServerCatalogueArchive: " + SQLServerCatalogueArchive + "<br />";
          node = doc.SelectSingleNode("config/SQLServerTblPrefix");
          SQLServerTblPrefix = node.InnerText;
          node = doc.SelectSingleNode("config/CloudResourcesURL");
          CloudResourcesURL = node.InnerText;
          test += "CloudResourcesURL: " + CloudResourcesURL + "<br />";
          node = doc.SelectSingleNode("config/ConnectionMode");
          ConnectionMode = node.InnerText;
          test += "ConnectionMode: " + ConnectionMode + "<br />";
          node = doc.SelectSingleNode("config/PersistMode");
          PersistMode = node.InnerText;
          test += "PersistMode: " + PersistMode + "<br />";
          node = doc.SelectSingleNode("config/SecurityMode");
          SecurityMode = node.InnerText;
          test += "SecurityMode: " + SecurityMode + "<br />";
          node = doc.SelectSingleNode("config/WindowsAdminGroupName");
          WindowsAdminGroupName = node.InnerText;
          test += "GroupAdmin: " + WindowsAdminGroupName + "<br />";
          node = doc.SelectSingleNode("config/WindowsOpsGroupName");
          WindowsOpsGroupName = node.InnerText;
          test += "GroupOps: " + WindowsOpsGroupName + "<br />";

          // This writes the enum member's name, not the name of the machine's domain.
          test += "Domain: " + ContextType.Domain + "<br />";
          test += "<br />Local Ops Group to Check: " + WindowsOpsGroupName + "<br />";
          //retrieve users within this GROUP
          
          {
            try
            {
              // The WinNT path "./name,group" binds to the group of that name on the local
              // machine. Invoke("Members") returns the group's members as COM objects, and each is
              // wrapped in a DirectoryEntry to read its path.
              using (var groupEntry = new DirectoryEntry("WinNT://./"+WindowsOpsGroupName+",group"))
              {
                int count = 0;
                foreach (var member in (System.Collections.IEnumerable)groupEntry.Invoke("Members"))
                {
                  count++;
                  test += "Local Operators Member Check Group: " + member + "<br />";
                  using (var memberEntry = new DirectoryEntry(member))
                  {
                    test += "Operators Member To Compare against Logged on User Account: " + memberEntry.Path.Replace("WinNT://", "") + "<br />";
                    if (memberEntry.Path.Replace("WinNT://", "").ToLower() == _loginname.ToLower())
                    {
                      test += "Operators Member Check: <b>" + memberEntry.Path.Replace("WinNT://", "") + " is a member of " + WindowsOpsGroupName + " (Operator)/<b><br />";
                      userisadmin = "False";
                    }
                    else
                    {
                      test += "Operators Member Check: " + memberEntry.Path.Replace("WinNT://", "") + " is NOT current user " + _loginname + "<br />";
                    }
                  }
                }
                // An empty group gives no match and leaves userisadmin at its current value.
                if (count == 0)
                {
                  test += "No Local Operators Members found in " + WindowsOpsGroupName + "..<br />";
                }
              }
            }
            catch (Exception e1)
            {
              test += "Local Operator Member Check Problem: " + e1.Message + "<br />";
            }
            try
            {
              // A domain context with no name binds to the domain of the machine running the code.
              // FindByIdentity returns null for an unknown group, so Operators.Members then throws
              // and lands in the catch below.
              PrincipalContext ctx = new PrincipalContext(ContextType.Domain);
              GroupPrincipal Operators = GroupPrincipal.FindByIdentity(ctx, WindowsOpsGroupName);
              test += "<br />AD Operators Group to check: " + Operators + "<br />";
              int count = 0;
              // Members lists direct members only, so a nested group shows up as one principal
              // with the group's own account name.
              foreach (Principal principal in Operators.Members)
              {
                string adusername = principal.SamAccountName;
                test += "Operators Member To Compare against logged in user: " + adusername + "<br />";
                count++;


                // Only the part after the slash is compared with SamAccountName, so "DOM/user1"
                // checks against "user1" and the domain part is ignored. A login with no slash
                // makes names[1] throw, which the catch reports.
                string[] names = _loginname.Split('/');
                if (adusername.ToLower() == names[1].ToLower())
                {
                  test += "Operators Member Check: <b>" + adusername + " is a member of " + Operators + " (Operators)</b><br />";
                  userisadmin = "False";
                }
                else
                {
                  test += "Operators Member Check: " + adusername + " is NOT current user " + names[1] + "<br />";
                }
              }
              if (count == 0)
              {
                test += "No AD Operators Members found in " + WindowsOpsGroupName + "..<br />";
              }
            }
            catch (Exception e1)
            {
              // ToString puts the full exception, stack trace included, into the report, whereas
              // the local checks show only the message.
              test += "AD Operator Member Check Problem: " + e1.ToString() + "<br />";
            }

            // The admin checks run after the operator checks, so a user found in both kinds of
            // group ends up as "True".
            test += "<br />Local Admin Group to Check: " + WindowsAdminGroupName + "<br />";
            try
            {
              using (var groupEntry = new DirectoryEntry("WinNT://./"+WindowsAdminGroupName+",group"))
              {
                int count = 0;
                foreach (var member in (System.Collections.IEnumerable)groupEntry.Invoke("Members"))
                {
                  count++;
                  test += "Local Admin Member Check Group: " + member + "<br />";
                  using (var memberEntry = new DirectoryEntry(member))
                  {
                    test += "Admin Member To Compare against Logged on User Account: " + memberEntry.Path.Replace("WinNT://", "") + "<br />";
                    if (memberEntry.Path.Replace("WinNT://", "").ToLower() == _loginname.ToLower())
                    {
                      test += "Admin Member Check: <b>" + memberEntry.Path.Replace("WinNT://", "") + " is a member of " + WindowsAdminGroupName + " (Operator)/<b><br />";
                      userisadmin = "True";
                    }
                    else
                    {
                      test += "Admin Member Check: " + memberEntry.Path.Replace("WinNT://", "") + " is NOT current user " + _loginname + "<br />";
                    }
                  }
                }
                if (count == 0)
                {
                  test += "No Local Admin Members found in " + WindowsAdminGroupName + ".<br />";
                }
              }
            }
            catch (Exception e1)
            {
              test += "Local Admin Member Check Problem: " + e1.Message + "<br />";
            }
            //retrieve AD Group Membership
            try
            {
              PrincipalContext ctx = new PrincipalContext(ContextType.Domain);
              GroupPrincipal Admins = GroupPrincipal.FindByIdentity(ctx, WindowsAdminGroupName);
              test += "<br />AD Admin Group to check: " + Admins + "<br />";
              int count = 0;
              foreach (Principal principal in Admins.Members)
              {
                count++;
                string adusername = principal.SamAccountName;
                test += "Admin Member To Compare against logged in user: " + adusername + "<br />";

                string[] names = _loginname.Split('/');
                if (adusername.ToLower() == names[1].ToLower())
                {
                  test += "Admin Member Check: <b>" + adusername + " is a member of " + Admins + " (Admin)</b><br />";
                  userisadmin = "True";
                }
                else
                {
                  test += "Admin Member Check: " + adusername + " is NOT current user " + _loginname + "<br />";
                }
              }
              if (count == 0)
              {
                test += "No AD Admin Members found in " + WindowsAdminGroupName + ".<br />";
              }
            }
            catch (Exception e1)
            {
              test += "AD Admin Member Check Problem: " + e1.ToString() + "<br />";
            }
          }

          test += "<br />Session userisadmin: " + userisadmin + "<br />";
          // Site1 reads this session value on each first page load to choose between the
          // operations menu and the full menu.
          Session["userisadmin"] = userisadmin;
          if (userisadmin=="UNKNOWN USER")
          {
            // The menu is looked up by ID in the page's form. If it is not found there, m is null
            // and setting Visible throws.
            RadMenu m = Form.FindControl("RadMenu1") as RadMenu;
            m.Visible = false;
          }


          // An empty host name skips the whole connection step, leaving the session connection
          // string and version as earlier requests left them.
          if(SQLServerHostName!="")
          {
            // "SQL" mode uses a SQL login with user id and password. Any other value takes the
            // trusted-connection template, which has no credential tokens.
            if(ConnectionMode=="SQL")
            {
              cstr = "Data Source=[server][express][:port];database=[dbname];user id=[userID];password=[password];Trusted_Connection=False;";
              if (userisadmin == "True")
              {
                cstr = cstr.Replace("[userID]", SQLServerAdmin_Username);
                // The stored password must be non-empty Base64 from EncryptStringAES made with the
                // same cryptpass and _salt; otherwise decryption throws outside any catch. When
                // userisadmin is neither "True" nor "False", the [userID] and [password] tokens
                // stay in the string as literal text.
                cstr = cstr.Replace("[password]", DecryptStringAES(SQLServerAdmin_Password, cryptpass));
              }
              else if (userisadmin == "False")
              {
                cstr = cstr.Replace("[userID]", SQLServerUser_Username);
                cstr = cstr.Replace("[password]", DecryptStringAES(SQLServerUser_Password, cryptpass));
              }
              // Any PersistMode other than "True" yields "Persist Security Info=False".
              if (PersistMode == "True")
              {
                cstr += "Persist Security Info=True;";
              }
              else
              {
                cstr += "Persist Security Info=False;";
              }

              // A SecurityMode other than these three values adds no Integrated Security clause.
              if (SecurityMode == "True")
              {
                cstr += "Integrated Security=True;";
              }
              else if (SecurityMode == "False")
              {
                cstr += "Integrated Security=False;";
              }
              else if (SecurityMode == "SSPI")
              {
                cstr += "Integrated Security=SSPI;";
              }
            }
            else
            {
              cstr = "Data Source=[server][express][:port];database=[dbname];Trusted_Connection=True;";
              if (PersistMode == "True")
              {
                cstr += "Persist Security Info=True;";
              }
              else
              {
                cstr += "Persist Security Info=False;";
              }

              if (SecurityMode == "True")
              {
                cstr += "Integrated Security=True;";
              }
              else if (SecurityMode == "False")
              {
                cstr += "Integrated Security=False;";
              }
              else if (SecurityMode == "SSPI")
              {
                cstr += "Integrated Security=SSPI;";
              }
            }

            // The clauses appended above contain no tokens, so replacing the tokens only now is
            // safe. Example in SQL mode as admin, with host "HOST", port "1433", catalogue "DB"
            // and both modes "False": "Data Source=HOST,1433;database=DB;user
            // id=ADMIN;password=PLAIN;Trusted_Connection=False;Persist Security
            // Info=False;Integrated Security=False;".
            cstr = cstr.Replace("[server]", SQLServerHostName.Replace(@"//", @"/"));
            cstr = cstr.Replace("[express]", "");
            if (SQLServerPort != "")
            {
              // A comma between host and port is the SqlClient form for an explicit TCP port.
              cstr = cstr.Replace("[:port]", "," + SQLServerPort);
            }
            else
            {
              cstr = cstr.Replace("[:port]", "");
            }
            cstr = cstr.Replace("[dbname]", SQLServerCatalogue);

            // The connection opened below reads this session value, not the local field.
            Session["cstr"] = cstr;
            // cstr2 is assembled by the same steps as cstr, except that the passwords go in
            // exactly as stored in the XML, without DecryptStringAES. It is used only for the
            // report line.
            String cstr2 = "";
            if (ConnectionMode == "SQL")
            {
              cstr2 = "Data Source=[server][express][:port];database=[dbname];user id=[userID];password=[password];Trusted_Connection=False;";
              if (userisadmin == "True")
              {
                cstr2 = cstr2.Replace("[userID]", SQLServerAdmin_Username);
                cstr2 = cstr2.Replace("[password]", SQLServerAdmin_Password);
              }
              else if (userisadmin == "False")
              {
                cstr2 = cstr2.Replace("[userID]", SQLServerUser_Username);
                cstr2 = cstr2.Replace("[password]", SQLServerUser_Password);
              }
              if (PersistMode == "True")
              {
                cstr2 += "Persist Security Info=True;";
              }
              else
              {
                cstr2 += "Persist Security Info=False;";
              }

              if (SecurityMode == "True")
              {
                cstr2 += "Integrated Security=True;";
              }
              else if (SecurityMode == "False")
              {
                cstr2 += "Integrated Security=False;";
              }
              else if (SecurityMode == "SSPI")
              {
                cstr2 += "Integrated Security=SSPI;";
              }
            }
            else
            {
                cstr2 = "Data Source=[server][express][:port];database=[dbname];Trusted_Connection=True;";
                if (PersistMode == "True")
              {
                cstr2 += "Persist Security Info=True;";
              }
              else
              {
                cstr2 += "Persist Security Info=False;";
              }

              if (SecurityMode == "True")
              {
                cstr2 += "Integrated Security=True;";
              }
              else if (SecurityMode == "False")
              {
                cstr2 += "Integrated Security=False;";
              }
              else if (SecurityMode == "SSPI")
              {
                cstr2 += "Integrated Security=SSPI;";
              }
            }
            if (Session["userisadmin"] == "True")
            {
              cstr2 = cstr2.Replace("[server]", SQLServerHostName.Replace(@"//", @"/"));
            }
            else if (Session["userisadmin"] == "False")
            {
              cstr2 = cstr2.Replace("[server]", SQLServerHostName.Replace(@"//", @"/"));
            }
            cstr2 = cstr2.Replace("[express]", "");
            if (SQLServerPort != "")
            {
              cstr2 = cstr2.Replace("[:port]", "," + SQLServerPort);
            }
            else
            {
              cstr2 = cstr2.Replace("[:port]", "");
            }
            cstr2 = cstr2.Replace("[dbname]", SQLServerCatalogue);
            // The assembled string is shown only when the user matched an operator or admin group.
            if (Session["userisadmin"] != "UNKNOWN USER")
            {
              test += "Session cstr: " + cstr2 + "<br />";
            }
            SqlConnection cnn = null;
            try
            {
              if (Session["userisadmin"] != "UNKNOWN USER")
              {
                // The query reads every row of the version table; each row overwrites
                // Session["version"], so rows "1" then "2" list both in the report and leave "2"
                // in the session.
                cnn = new SqlConnection(Session["cstr"].ToString());
                cnn.Open();
                SqlCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "SELECT * from Tbl_Provisioning_Version";
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                  while (reader.Read())
                  {
                    Session["version"] = reader["Provisioning_Database_Version"];
                    test += "DB Version: " + Session["version"] + "<br />";
                  }
                }
                reader.Close();
                reader.Dispose();
                cmd.Dispose();
                cnn.Close();
              }
              else
              {
                test += "SQL CONNECTION Problem: Current User is not in a relevant group" + "<br />";
              }
            }
            catch (Exception e1)
            {
              // Login failures, an unreachable host or a missing table all end here, and only the
              // message reaches the report.
              test += "SQL CONNECTION Problem: " + e1.Message + "<br />";
            }
            finally
            {
              // This closes the connection when an exception skipped the Close in the try block;
              // closing an already closed connection is allowed.
              if (cnn != null)
              {
                cnn.Close();
              }
            }
          }
          else
          {
            test += "CONFIG XML: EXISTS BUT NOT CONFIGURED CORRECTLY<br />";
          }

        }
        else
        {
          test += "CONFIG XML: DOES NOT EXIST<br />";
        }


        // Label.Text is rendered without HTML encoding, so the <br /> and <b> tags in the report
        // display as markup.
        lblerror.Text = test;
      }
    }

    /// <summary>
    /// The group's SID is compared with every SID in the user's tokenGroups. That attribute is
    /// computed by the directory on request, so RefreshCache must load it before Properties can
    /// return it. The method returns true on the first equal SID and false when none match.
    /// </summary>
    private static bool IsMember(DirectoryEntry group, DirectoryEntry user)
    {
      // Refresh the properties
      group.RefreshCache(new string[] { "objectSid" });
      System.Security.Principal.SecurityIdentifier groupSID = new System.Security.Principal.SecurityIdentifier((byte[])group.Properties["objectSid"].Value, 0);

      // Load the User's tokenGroups attribute
      user.RefreshCache(new string[] { "tokenGroups" });

      System.Security.Principal.IdentityReferenceCollection userGroups = new System.Security.Principal.IdentityReferenceCollection();
      foreach (byte[] sid in user.Properties["tokenGroups"])
      {
        userGroups.Add(new System.Security.Principal.SecurityIdentifier(sid, 0));
      }
      IdentityReferenceCollection NTUserGroups = userGroups.Translate(typeof(System.Security.Principal.NTAccount));

      PropertyValueCollection values = user.Properties["tokenGroups"];
      foreach (byte[] sid in values)
      {
        System.Security.Principal.SecurityIdentifier s = new System.Security.Principal.SecurityIdentifier(sid, 0);
        if (s.Equals(groupSID))
        {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// The check uses WindowsIdentity.GetCurrent, which is the thread's impersonated identity when
    /// there is one and otherwise the process identity, not necessarily the browser's user.
    /// </summary>
    private static bool IsInGroup(string GroupName)
    {
      System.Security.Principal.WindowsIdentity id = System.Security.Principal.WindowsIdentity.GetCurrent();
      System.Security.Principal.WindowsPrincipal currentPrincipal = new System.Security.Principal.WindowsPrincipal(id);
      return currentPrincipal.IsInRole(GroupName);
    }
    /// <summary>
    /// The output is Base64 of a 4-byte IV length in machine byte order, then the IV, then the
    /// ciphertext. Example with the default 16-byte IV: a 3-byte plaintext pads to one 16-byte
    /// block, giving 4 + 16 + 16 = 36 bytes, or 48 Base64 characters. Null or empty input throws,
    /// so the method never returns null in practice.
    /// </summary>
    public static string EncryptStringAES(string plainText, string sharedSecret)
    {
      if (string.IsNullOrEmpty(plainText))
        throw new ArgumentNullException("plainText");
      if (string.IsNullOrEmpty(sharedSecret))
        throw new ArgumentNullException("sharedSecret");

      string outStr = null;                       // Encrypted string to return
      RijndaelManaged aesAlg = null;              // RijndaelManaged object used to encrypt the data.
      if (!string.IsNullOrEmpty(plainText))
      {
        try
        {
          // generate the key from the shared secret and the salt
          Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);
          // Create a RijndaelManaged object
          aesAlg = new RijndaelManaged();
          // PBKDF2 turns the secret and the shared _salt into KeySize / 8 bytes, 32 for the
          // default 256-bit key. The Rfc2898DeriveBytes constructor requires the salt to be at
          // least eight bytes.
          aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
          // Create an encryptor to perform the stream transform.
          // Create the streams used for encryption.
          ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
          // A fresh random IV is created with each RijndaelManaged instance, so encrypting the
          // same text twice gives different output; storing the IV in front is what lets
          // DecryptStringAES recover it.
          using (MemoryStream msEncrypt = new MemoryStream())
          {
            // prepend the IV
            msEncrypt.Write(BitConverter.GetBytes(aesAlg.IV.Length), 0, sizeof(int));
            msEncrypt.Write(aesAlg.IV, 0, aesAlg.IV.Length);
            using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
            {
              //Write all data to the crypto stream and flush it.
              using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
              {
                swEncrypt.Write(plainText);  //Write all data to the stream.
              }
            }

            // ToArray runs only after the StreamWriter and CryptoStream are disposed, because the
            // final padded block is written only then. MemoryStream.ToArray still works on the
            // closed stream.
            outStr = Convert.ToBase64String(msEncrypt.ToArray());    // Return the encrypted bytes from the memory stream.
          }
        }
        finally
        {
          // Clear the RijndaelManaged object.
          if (aesAlg != null)
            aesAlg.Clear();
        }
      }

      // Return the encrypted bytes from the memory stream.
      return outStr;
    }
    /// <summary>
    /// This reverses EncryptStringAES. It succeeds only with the same sharedSecret and _salt, since
    /// the key is derived the same way and the IV is read from the front of the data. Text that is
    /// not Base64 throws FormatException, and a wrong key or damaged data throws during the read.
    /// </summary>
    public static string DecryptStringAES(string cipherText, string sharedSecret)
    {
      if (string.IsNullOrEmpty(cipherText))
        throw new ArgumentNullException("cipherText");
      if (string.IsNullOrEmpty(sharedSecret))
        throw new ArgumentNullException("sharedSecret");

      // Declare the RijndaelManaged object used to decrypt the data.
      RijndaelManaged aesAlg = null;

      // Declare the string used to hold the decrypted text.
      string plaintext = null;

      if (!string.IsNullOrEmpty(cipherText))
      {

        try
        {
          // generate the key from the shared secret and the salt
          Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, _salt);

          byte[] cipher = Convert.FromBase64String(cipherText);
          using (MemoryStream msDecrypt = new MemoryStream(cipher))
          {
            // Create a RijndaelManaged object with the specified key and IV. 
            aesAlg = new RijndaelManaged();
            aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
            // Get the initialization vector from the encrypted stream
            aesAlg.IV = ReadByteArray(msDecrypt);
            // Create a decrytor to perform the stream transform.
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            // Create the streams used for decryption. 
            using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
            {
              // StreamReader detects the UTF-8 that StreamWriter wrote by default, so the
              // plaintext round-trips unchanged.
              using (StreamReader srDecrypt = new StreamReader(csDecrypt))
              {
                plaintext = srDecrypt.ReadToEnd();   // Read the decrypted bytes from the decrypting stream and place them in a string.
              }
            }
          }
        }
        finally
        {
          // Clear the RijndaelManaged object.
          if (aesAlg != null)
            aesAlg.Clear();
        }
      }
      return plaintext;    // Return the decrypted string.
    }
    /// <summary>
    /// This reads a 4-byte length prefix, then exactly that many bytes, leaving the stream at the
    /// ciphertext. Example: prefix bytes 10 00 00 00 give length 16 on a little-endian machine. A
    /// short read of either part throws.
    /// </summary>
    private static byte[] ReadByteArray(Stream s)
    {
      byte[] rawLength = new byte[sizeof(int)];
      if (s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
      {
        throw new SystemException("Stream did not contain properly formatted byte array");
      }
      byte[] buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
      if (s.Read(buffer, 0, buffer.Length) != buffer.Length)
      {
        throw new SystemException("Did not read byte array properly");
      }
      return buffer;
    }

    /// <summary>
    /// These fields hold config values for a single request only; a new page instance starts them
    /// empty, so they hold data only after the XML block in Page_Load has run.
    /// </summary>
    private string SQLServerAdmin_Username = "";
    private string SQLServerAdmin_Password = "";
    private string SQLServerUser_Username = "";
    private string SQLServerUser_Password = "";
    private string SQLServerHostName = "";
    private string SQLServerPort = "";
    private string SQLServerCatalogue = "";
    private string SQLServerCatalogueArchive = "";
    private string SQLServerTblPrefix = "";
    private string WindowsAdminGroupName = "";
    private string WindowsOpsGroupName = "";
    private string ConnectionMode = "";
    private string PersistMode = "";
    private string SecurityMode = "";
    private string SQLServerExpressString = "";
    private string CloudResourcesURL = "";
    /// <summary>
    /// This is rebuilt on every first load that has a host name and then copied into
    /// Session["cstr"].
    /// </summary>
    public string cstr = "";
    /// <summary>
    /// The shared secret passed to DecryptStringAES for the stored passwords; it must match the one
    /// used when those values were encrypted.
    /// </summary>
    public string cryptpass = "REPLACE_WITH_PASSPHRASE";
    /// <summary>
    /// Static and shared by encryption and decryption, so both derive the same key from a given
    /// secret.
    /// </summary>
    public static byte[] _salt = System.Text.Encoding.ASCII.GetBytes("REPLACE_WITH_SALT");
  }
}
