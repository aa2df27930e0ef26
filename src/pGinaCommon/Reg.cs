using Microsoft.Win32;
using System;

namespace pGinaCommon {
    // Class to help with registry access...  It encrypts/descrypts things if you ask it to.
    internal class Reg {
        #region Variables and constructors
        /// <summary>
        /// All paths are under HKEY_LOCAL_MACHINE, so writes need administrative rights.
        /// </summary>
        private const string basePath = @"Software\pGina";
        pGinaCrypt pCrypt;
        private string regPath = "";

        public Reg() {
            regPath = basePath;
            prepareEncryption();
        }

        public Reg(string path) {
            regPath = basePath + @"\" + path;
            prepareEncryption();
        }
        #endregion

        private void prepareEncryption() {
            // The DLL folder is the unnamed default value of the key at regPath, so with a subpath
            // it comes from the subkey, not the base key. A missing value gives the bare file
            // name.
            string DLLPath = GetString("") + "\\pGinaCrypt.dll";
            pCrypt = new pGinaCrypt(DLLPath);
        }

        // Call when destroying an instance
        public void ReleaseEncryption() {
            // Only LoadEncryption makes the instance usable for encrypted values again after this.
            pCrypt.Dispose();
        }

        public void LoadEncryption() {
            prepareEncryption();
        }

        public void SetPath() {
            regPath = basePath;
        }

        public void SetPath(string path) {
            regPath = basePath + @"\" + path;
        }

        public string GetPath() {
            return regPath;
        }

        public bool CheckKey(string key)
        {
            // Only checks that the key exists; it is relative to the current regPath.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(regPath + @"\" + key);
            if (rk == null)
            {
                return false;
            }
            rk.Close();
            return true;
        }

        // Function to get a boolean value from the registy
        public bool GetBoolean(string valueName) {
            int value = 0;
            try {
                // CreateSubKey makes the key if it is missing. Any failure, including a stored
                // value that is not a DWORD, leaves the default of 0, which reads as false.
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                object stored = rk.GetValue(valueName, 0);
                rk.Close();
                value = (int)stored;
            } catch {
            }
            // Any nonzero DWORD counts as true, not just 1.
            if (value == 0) {
                return false;
            }
            return true;
        }

        // This function writes a boolean value to HKLM for me
        public void SetBoolean(string valueName, bool value) {
            int iVal = 0;
            if (value) {
                iVal = 1;
            }

            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                rk.SetValue(valueName, iVal, RegistryValueKind.DWord);
                rk.Close();
            }
            catch (Exception e) {
                throw new Exception(String.Format("Error writing value {0} to registry! Message: {1}", valueName, e.Message), e);
            }
        }


        // Function to get an integer value from the registy
        public int GetInteger(string valueName) {
            int value = 0;
            try {
                // A missing value, a non-DWORD value or a failure to open the key all return 0, so
                // 0 cannot be told apart from an error.
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                object stored = rk.GetValue(valueName, 0);
                rk.Close();
                value = (int)stored;
            } catch {
            }
            return value;

        }



        // This function writes an integer value to HKLM for me
        public void SetInteger(string valueName, int value) {
            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                rk.SetValue(valueName, value, RegistryValueKind.DWord);
                rk.Close();
            }
            catch (Exception e) {
                throw new Exception(String.Format("Error writing value {0} to registry! Message: {1}", valueName, e.Message), e);
            }
        }




        // Function to get a string value from the registy
        public string GetString(string valueName) {
            string value = "";
            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                // A missing value gives null, which is returned as an empty string.
                object stored = rk.GetValue(valueName);
                rk.Close();
                value = (string)stored;
            } catch {
            }
            if (value == null) {
                return "";
            }
            return value;
        }

        // Function to get a string value from the registy, assume that it's encrypted and we want to decrypt
        public string GetEncryptedString(string valueName) {
            string value = "";
            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                object stored = rk.GetValue(valueName);
                rk.Close();
                value = (string)stored;
            } catch {
            }
            // A missing value returns "" without going through Decrypt.
            if (value == null) {
                return "";
            }
            // Decrypt
            return pCrypt.Decrypt(value);
        }

        // This function writes a string value to HKLM for me
        public void SetString(string valueName, string value) {
            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                rk.SetValue(valueName, value, RegistryValueKind.String);
                rk.Close();
            }
            catch (Exception e) {
                throw new Exception(String.Format("Error writing value {0} to registry! Message: {1}", valueName, e.Message), e);
            }
        }


        // This Function Encrypts the Plantext and writes it to HKLM for me
        public void SetEncryptedString(string valueName, string value) {
            try {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(regPath);
                // An encryption failure is wrapped in the same registry write error as an I/O
                // failure.
                rk.SetValue(valueName, pCrypt.Encrypt(value), RegistryValueKind.String);
                rk.Close();
            }
            catch (Exception e) {
                throw new Exception(String.Format("Error writing value {0} to registry! Message: {1}", valueName, e.Message), e);
            }
        }

        // Delete an arbitrary registry key relative to regPath from HKLM for me
        public void DeleteKey(string key) {
            // DeleteSubKey throws if the key is missing or still has subkeys.
            Registry.LocalMachine.DeleteSubKey(regPath + @"\" + key);
        }

        // Return all the subkeys of the current path
        public string[] GetSubkeys() {
            // The key must exist; OpenSubKey gives null otherwise.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(regPath);
            string[] names = rk.GetSubKeyNames();
            rk.Close();
            return names;
        }
    }
}
