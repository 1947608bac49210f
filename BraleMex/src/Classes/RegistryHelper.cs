/*
 * Saves and reads string settings under the per-user key that WinForms exposes as
 * Application.UserAppDataRegistry. Each section is a subkey path and each key is a value name.
 * Errors are not thrown: saving quietly does nothing, and reading falls back to the default or
 * null.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace BraleMex.Classes
{
    public class RegistryHelper
    {
        /// <summary>
        /// Passes the section through unchanged, so a backslash in it creates nested subkeys.
        /// </summary>
        private string FormRegKey(string sSect)
        {
            return sSect;
        }

        /// <summary>
        /// Creates a new subkey or opens an exisitng subkey for write access.
        /// </summary>
        /// <param name="Section">Section = REG_SZ</param>
        /// <param name="Key">Key for the defined Section.</param>
        /// <param name="Setting">Stores a specified value.</param>
        public void SaveSetting(string Section, string Key, string Setting)
        {
            string RegKey;
            RegistryKey rk = null;
            RegKey = FormRegKey(Section);
            // CreateSubKey opens the subkey for writing and creates it first if it does not exist.
            rk = Application.UserAppDataRegistry.CreateSubKey(RegKey);
            if (rk == null)
            {
                return;
            }
            // A failing SetValue is ignored, but finally still closes the key, so the handle is
            // released even on the early return.
            try
            {
                rk.SetValue(Key, Setting);
            }
            catch
            {
                return;
            }
            finally
            {
                rk.Close();
            }
        }

        /// <summary>
        /// Returns the default ("" when null is passed) if the subkey or the value is missing, and
        /// null if the stored value is not a string, such as a DWORD. For example,
        /// GetSetting("Print", "Name", null) returns "" when no Print subkey exists.
        /// </summary>
        public string GetSetting(string Section, string Key, string Default)
        {
            if (Default == null)
            {
                Default = "";
            }
            string MyValue;
            string RegKey;
            RegistryKey rk = null;
            RegKey = FormRegKey(Section);
            rk = Application.UserAppDataRegistry.OpenSubKey(RegKey);
            if (rk != null)
            {
                object x = rk.GetValue(Key, Default);
                // The value has already been read into x, so the key can be closed before the type
                // checks below.
                rk.Close();
                if (x != null)
                {
                    if (!(x is string))
                    {
                        return null;
                    }
                    MyValue = (string)x;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return Default;
            }
            return MyValue;
        }
    }
}
