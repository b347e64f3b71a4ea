using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Media;
using BlueDataPushClient.Model.Config;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Encryption of the stored secrets, e-mail, enum descriptions and visual tree look-ups
    /// </summary>
    public static class BlueDPUtilities
    {
        /// <summary>
        /// SHA-256 gives 32 bytes, so the cipher is AES-256. Changing this text makes every stored
        /// secret unreadable.
        /// </summary>
        private static readonly byte[] EncryptionKey = SHA256.HashData(Encoding.UTF8.GetBytes("BlueDataPushClient.Settings"));

        /// <summary>
        /// Encrypts a secret for the config files (AES, random IV in front, Base64)
        /// </summary>
        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = EncryptionKey;
                // A fresh IV is made on each call, so the same secret encrypts differently every
                // time. A null secret is encrypted as empty text.
                aes.GenerateIV();
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? string.Empty), aes.IV);
                // Example: a 5-byte secret pads to one 16-byte block, giving 16 IV + 16 cipher =
                // 32 bytes, which is 44 Base64 characters.
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Decrypts what Encrypt gave; null when the text is not such a value (corrupted)
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = EncryptionKey;
                    // BlockSize is 128 bits, so the first 16 bytes are the IV that Encrypt put in
                    // front.
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv));
                }
            }
            catch (Exception)
            {
                // Null, non-Base64, too-short and badly padded input all end up here.
                return null;
            }
        }

        /// <summary>
        /// Sends an e-mail with the notification settings; "Test email successful" or the error
        /// </summary>
        public static string SendEmail(string subject, string body, EmailNotification emailNotification)
        {
            try
            {
                // A port that is not a number, or any bad address, throws inside the try and comes
                // back as the returned text.
                using (MailMessage message = new MailMessage())
                using (SmtpClient client = new SmtpClient(emailNotification.SMTPServer, int.Parse(emailNotification.SMTPPort)))
                {
                    message.From = new MailAddress(emailNotification.EmailFrom, emailNotification.SenderName);
                    AddAddresses(message.To, emailNotification.EmailTo);
                    AddAddresses(message.CC, emailNotification.CCTo);
                    AddAddresses(message.Bcc, emailNotification.BccTo);
                    AddAddresses(message.ReplyToList, emailNotification.ReplyTo);
                    message.Subject = subject;
                    message.Body = body;

                    client.EnableSsl = emailNotification.SSLEnable;
                    if (!string.IsNullOrEmpty(emailNotification.Username))
                    {
                        client.Credentials = new NetworkCredential(emailNotification.Username, emailNotification.Password);
                    }
                    client.Send(message);
                }
                // This same text is returned whatever the subject.
                return "Test email successful";
            }
            catch (Exception ex)
            {
                // SMTP errors often carry their cause in the inner exception, so both messages are
                // joined.
                return ex.InnerException == null ? ex.Message : ex.Message + " " + ex.InnerException.Message;
            }
        }

        private static void AddAddresses(MailAddressCollection collection, string addresses)
        {
            if (string.IsNullOrWhiteSpace(addresses))
            {
                return;
            }

            // Semicolons and commas both separate addresses, and blank entries are skipped.
            foreach (string address in addresses.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                collection.Add(address);
            }
        }

        /// <summary>
        /// The enum value's Description attribute, else its name
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            // GetField is null for a value with no single member, such as a combined flags value
            // or an undefined number. The name text is returned then.
            var field = value.GetType().GetField(value.ToString());
            var attributes = field == null ? null : (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Every descendant of type T in the visual tree of parent (a DependencyObject), depth first.
        /// The signatures name no WPF type, so that the other members can be used where WPF is not loaded.
        /// </summary>
        public static List<T> FindVisualChildren<T>(this object parent) where T : class
        {
            var children = new List<T>();
            if (parent is DependencyObject dependencyObject)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);
                    // A match's own descendants are searched too, so nested matches come after
                    // their ancestor.
                    if (child is T found)
                    {
                        children.Add(found);
                    }
                    children.AddRange(FindVisualChildren<T>(child));
                }
            }
            return children;
        }

        /// <summary>
        /// The first descendant of type T in the visual tree, or null
        /// </summary>
        public static T FindVisualChild<T>(this object parent) where T : class
        {
            // This walks the whole tree even though only the first match is used.
            List<T> children = FindVisualChildren<T>(parent);
            return children.Count > 0 ? children[0] : null;
        }
    }
}
