using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Tools.ComponentModel.Design
{
    /// <summary>
    /// Heslo uložené v zašifrovanej podobe. Šifruje ho <see cref="CryptPasswordHandler"/>; bez neho
    /// sa heslo ukladá tak, ako je.
    /// </summary>
    [Serializable]
    public class PasswordValue
    {
        /// <summary>Zašifruje zadané heslo.</summary>
        public delegate string CryptPasswordHandler(string password);

        [NonSerialized]
        private CryptPasswordHandler crypt;
        private string password = "";
        private bool requireOldPassword = true;

        public PasswordValue()
        {
        }

        /// <param name="crypt">šifrovanie hesla</param>
        /// <param name="password">zašifrované heslo</param>
        /// <param name="requireOldPassword">pri zmene sa pýta staré heslo</param>
        public PasswordValue(CryptPasswordHandler crypt, string password, bool requireOldPassword)
        {
            this.crypt = crypt;
            this.password = password;
            this.requireOldPassword = requireOldPassword;
        }

        /// <summary>Zašifrované heslo.</summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>Pri zmene hesla treba zadať staré heslo.</summary>
        public bool RequireOldPassword
        {
            get { return requireOldPassword; }
            set { requireOldPassword = value; }
        }

        /// <summary>Zašifruje heslo zadané užívateľom.</summary>
        public string Crypt(string plainPassword)
        {
            return crypt == null ? plainPassword : crypt(plainPassword);
        }

        /// <summary>True, ak zadané heslo zodpovedá uloženému.</summary>
        public bool VerifiPassword(string plainPassword)
        {
            return Crypt(plainPassword ?? "") == (password ?? "");
        }
    }
}
