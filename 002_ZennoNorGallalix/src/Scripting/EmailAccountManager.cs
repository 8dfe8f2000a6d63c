/*
 * Holds the settings of one outgoing mail account in a single shared instance and sends mail with
 * them. Settings come from GlobalSettings when it has an email name, otherwise from a binary file
 * in the application data folder, and SaveToFile writes both. The file carries a marker string
 * encrypted with a key taken from the system volume serial number or the machine name. CanDecrypt
 * checks that marker before SendMail runs, so a file whose marker does not decrypt on this machine
 * is refused. SendMail expects Password to hold the output of EncryptPassword and decrypts it only
 * when building credentials.
 */
using System;
using System.Management;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Threading;
using ZennoNor.Utilities;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public sealed class EmailAccountManager
	{
		private static readonly ILog log = LogManager.GetLogger("AppLog");
		/// <summary>
		/// Created eagerly, so the constructor runs once, on first use of the class, and sets
		/// _cryptoKey before any read or save.
		/// </summary>
		private static readonly EmailAccountManager _instance = new EmailAccountManager();

		private bool _loaded;
		private bool _useSSL;
		/// <summary>
		/// Selects which machine value feeds the key. GetCryptoPassword sets it at construction,
		/// the flag read from the file overwrites it, and it is reset to None when saving without a
		/// login.
		/// </summary>
		private CryptoFlag _cryptoKey;
		/// <summary>
		/// Guards only the file write in SaveToFile; reads and property setters take no lock.
		/// </summary>
		private object _lock;

		private string _emailName = string.Empty;
		private string _emailAddress = string.Empty;
		private string _login = string.Empty;
		private string _password = string.Empty;
		private string _smptServer = string.Empty;
		private int _port = 25;
		private bool _defaultRecipient = true;

		private EmailAccountManager()
		{
			_lock = new object();
			// Passing true lets the volume-serial lookup fall back to the machine name on failure,
			// and records which one was used in _cryptoKey.
			GetCryptoPassword(true);
		}

		public static EmailAccountManager Instance
		{
			get { return _instance; }
		}

		public bool Configured
		{
			get
			{
				// Loads lazily on the first check; the account counts as configured when any email
				// address was loaded.
				if (!_loaded) { ReadFromFile(); }
				return _emailAddress.Length > 0;
			}
		}

		public string DisplayName
		{
			get { return _emailName; }
			set { _emailName = value; }
		}

		public string Email
		{
			get { return _emailAddress; }
			set { _emailAddress = value; }
		}

		public string SmtpServer
		{
			get { return _smptServer; }
			set { _smptServer = value; }
		}

		public int ServerPort
		{
			get { return _port; }
			// Zero and negative ports are ignored, so the previous value is kept.
			set { if (value > 0) { _port = value; } }
		}

		public bool AuthenticationRequired
		{
			// Derived rather than stored: any non-empty login means SendMail attaches credentials.
			get { return _login.Length > 0; }
		}

		public bool SSLRequired
		{
			get { return _useSSL; }
			set { _useSSL = value; }
		}

		public string Login
		{
			get { return _login; }
			set { _login = value; }
		}

		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		
		public bool DefaultRecipient
		{
			get { return _defaultRecipient; }
			set { _defaultRecipient = value; }
		}

		private enum CryptoFlag { None = 0, HDSerial = 1, MachineName = 2 }
		private enum EncDecType { Encrypt = 0, Decrypt = 1 }

		public void ReadFromFile()
		{

			// Values in GlobalSettings take precedence over the file. This path returns without
			// setting _loaded, so Configured calls ReadFromFile again on every access.
			if (!GlobalSettings.Instance.EmailName.Equals(string.Empty))
			{
				_emailName = GlobalSettings.Instance.EmailName;
				_emailAddress = GlobalSettings.Instance.EmailAddress;
				_login = GlobalSettings.Instance.EmailLogin;
				_smptServer = GlobalSettings.Instance.EmailSmtpServer;
				_port = GlobalSettings.Instance.EmailPort;
				_useSSL = GlobalSettings.Instance.EmailUseSSL;
				_defaultRecipient = GlobalSettings.Instance.EmailDefaultRecipient;
				_password = GlobalSettings.Instance.EmailPassword;
				
				return;
			}

			string file = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "hled.bin");
			if (File.Exists(file))
			{
				FileStream fs = File.OpenRead(file);

				BinaryReader binReader = new BinaryReader(fs);
				// Layout: flag, encrypted marker (skipped here, checked by CanDecrypt), name,
				// address, server, port, login, password, then two optional booleans.
				_cryptoKey = (CryptoFlag)binReader.ReadInt32();
				binReader.ReadString();

				_emailName = binReader.ReadString();
				_emailAddress = binReader.ReadString();
				_smptServer = binReader.ReadString();
				_port = binReader.ReadInt32();
				// A stored port of 0 or less becomes 25.
				if (_port < 1) { _port = 25; }
				_login = binReader.ReadString();
				_password = binReader.ReadString();
				// Each trailing boolean is read only if bytes remain, so a file ending after the
				// password keeps the current SSL and default-recipient values.
				if (binReader.PeekChar() != -1)
				{
					_useSSL = binReader.ReadBoolean();
					if (binReader.PeekChar() != -1) { _defaultRecipient = binReader.ReadBoolean(); }
				}

				binReader.Close();
				fs.Close();
				fs.Dispose();
				// _loaded is set only after a file was read; if no file exists, Configured retries
				// on the next call.
				_loaded = true;
			}
		}

		public void SaveToFile()
		{
			// GlobalSettings is updated first, so a later ReadFromFile takes these values even if
			// the file write below throws.
			GlobalSettings.Instance.EmailName = _emailName;
			GlobalSettings.Instance.EmailAddress = _emailAddress;
			GlobalSettings.Instance.EmailLogin = _login;
			GlobalSettings.Instance.EmailSmtpServer = _smptServer;
			GlobalSettings.Instance.EmailPort = _port;
			GlobalSettings.Instance.EmailUseSSL = _useSSL;
			GlobalSettings.Instance.EmailDefaultRecipient = _defaultRecipient;
			GlobalSettings.Instance.EmailPassword = _password;
			
			string file = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "hled.bin");
			lock (_lock)
			{
				FileStream fs = File.Create(file);
				BinaryWriter binWriter = new BinaryWriter(fs);

				// The marker is encrypted with the key chosen by the current _cryptoKey. Without a
				// login no marker is written and the flag becomes None, which CanDecrypt accepts
				// unconditionally.
				string pswd = string.Empty;
				if (_login.Length > 0)
				{
					string hdiSerial = GetCryptoPassword(false);
					pswd = EncDec("HouseLinc", hdiSerial, EncDecType.Encrypt);
				}
				else
				{
					_cryptoKey = CryptoFlag.None;
				}

				binWriter.Write((Int32)_cryptoKey);
				binWriter.Write(pswd);

				binWriter.Write(_emailName);
				binWriter.Write(_emailAddress);
				binWriter.Write(_smptServer);
				binWriter.Write(_port);
				binWriter.Write(_login);
				// Written as held. SendMail passes it to DecryptPassword, so it must already be
				// the output of EncryptPassword.
				binWriter.Write(_password);
				binWriter.Write(_useSSL);
				binWriter.Write( _defaultRecipient);

				binWriter.Flush();
				binWriter.Close();
				fs.Close();
				_loaded = true;
			}
		}

		/// <summary>
		/// Returns true when the file marks no key, or when its marker decrypts back to the
		/// expected string with the key the stored flag selects on this machine. A missing file, a
		/// read error or a mismatch gives false. It also overwrites _cryptoKey with the stored
		/// flag.
		/// </summary>
		public bool CanDecrypt()
		{
			bool retVal = false;

			string file = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "hled.bin");
			if (File.Exists(file))
			{
				try
				{
					FileStream fs = File.OpenRead(file);
					BinaryReader binReader = new BinaryReader(fs);

					_cryptoKey = (CryptoFlag)binReader.ReadInt32();
					if (_cryptoKey == CryptoFlag.None)
					{
						retVal = true;
					}
					else
					{
						string encPswd = binReader.ReadString();
						string cryptoPam = GetCryptoPassword(false);
						// EncDec returns null when decryption throws, which fails the comparison.
						string cs = EncDec(encPswd, cryptoPam, EncDecType.Decrypt);
						if (cs == "HouseLinc") { retVal = true; }
					}
					binReader.Close();
				}
				catch (Exception)
				{
				}
			}

			return retVal;
		}

		public string EncryptPassword(string plainPassword)
		{
			return EncDec(plainPassword, GetCryptoPassword(false), EncDecType.Encrypt);
		}

		public string DecryptPassword(string encryptedPassword)
		{
			return EncDec(encryptedPassword, GetCryptoPassword(false), EncDecType.Decrypt);
		}

		/// <summary>
		/// Derives a 32-byte key and a 16-byte IV from the password and the fixed salt, so the same
		/// data and password always give the same Base64 output. Encrypt takes UTF-16 text and
		/// returns Base64; Decrypt takes Base64 and returns UTF-16 text. Any exception, such as
		/// malformed Base64, is swallowed and yields null.
		/// </summary>
		private string EncDec(string data, string password, EncDecType edType)
		{
			byte[] salt = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt);
			
			Rijndael crypto = Rijndael.Create();
			crypto.Key = pdb.GetBytes(32);
			crypto.IV = pdb.GetBytes(16);

			try
			{

				using (ICryptoTransform transform = (edType == EncDecType.Encrypt) ? crypto.CreateEncryptor() : crypto.CreateDecryptor())
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
						{
							byte[] buffer = null;
							switch (edType)
							{
								case EncDecType.Encrypt:
									buffer = Encoding.Unicode.GetBytes(data);
									break;

								case EncDecType.Decrypt:
									buffer = Convert.FromBase64String(data);
									break;
							}

							cryptoStream.Write(buffer, 0, buffer.Length);
							// Must come before reading the memory stream, because it writes the
							// final padded block that the output would otherwise lack.
							cryptoStream.FlushFinalBlock();

							switch (edType)
							{
								case EncDecType.Encrypt:
									return Convert.ToBase64String(memoryStream.ToArray());

								case EncDecType.Decrypt:
									return Encoding.Unicode.GetString(memoryStream.ToArray());

							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.ToString();
			}

			return null;
		}

		/// <summary>
		/// With firstTime, or when the flag is HDSerial or None, the key is the volume serial of
		/// the drive holding the system folder; for example, a system path starting with C: queries
		/// deviceid "C:". Otherwise the machine name is used. If the lookup throws, a firstTime
		/// call falls back to the machine name and records MachineName, while later calls return an
		/// empty string.
		/// </summary>
		private string GetCryptoPassword(bool firstTime)
		{
			string password = string.Empty;
			try
			{
				if (firstTime || _cryptoKey == CryptoFlag.HDSerial || _cryptoKey == CryptoFlag.None)
				{
					string sysDirHD = Environment.GetFolderPath(Environment.SpecialFolder.System).Substring(0, 2);
					using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + sysDirHD + "\""))
					{
						password = disk["VolumeSerialNumber"].ToString();
						_cryptoKey = CryptoFlag.HDSerial;
					}
				}
				else
				{
					password = Environment.MachineName;
				}
			}
			catch (Exception)
			{
				if (firstTime)
				{
					password = Environment.MachineName;
					_cryptoKey = CryptoFlag.MachineName;
				}
			}

			return password;
		}

		public bool SendMail(string recipients, string cc, string subject, string body, string attachment)
		{
			bool wasSuccessfull = false;

			try
			{
				// Both checks are needed: Configured loads the settings, and CanDecrypt confirms
				// the stored key still matches this machine.
				if (Configured && CanDecrypt())
				{
					MailAddress frmEmailAddress = new MailAddress(this.Email, DisplayName);
					MailMessage mail = new MailMessage();
					mail.From = frmEmailAddress;

					char[] spChrs = new char[] { ' ', ',', ';' };
					string[] toArr = recipients.Split(spChrs);
					foreach (string to in toArr)
					{
						string toEmail = to.Trim();
						if (toEmail.Length > 6)
						{
							mail.To.Add(toEmail);
						}
					}

					string[] cToArr = cc.Split(spChrs);
					foreach (string cTo in cToArr)
					{
						string cEmail = cTo.Trim();
						if (cEmail.Length > 6)
						{
							mail.CC.Add(cEmail);
						}
					}

					mail.Subject = subject;
					mail.Body = body;


					SmtpClient smtp = new SmtpClient(SmtpServer);
					// SmtpClient already defaults to port 25, so only other ports are set.
					if (ServerPort != 25)
					{
						smtp.Port = ServerPort;
					}

					if (Login.Length > 0)
					{
						smtp.Credentials = new NetworkCredential(Login, DecryptPassword(Password));
					}

					if (SSLRequired)
					{
						smtp.EnableSsl = true;
					}

					// A missing or null attachment path sends the mail without an attachment.
					if (File.Exists(attachment))
					{
						System.Net.Mail.Attachment data = new System.Net.Mail.Attachment(attachment);
						mail.Attachments.Add(data);
					}

					// Makes up to three attempts with a 500 ms pause between them; success sets
					// trys to 4 to leave the loop. If all attempts fail, failures #1 to #3 are
					// logged and the method returns false.
					byte trys = 1;
					do
					{
						try
						{
							smtp.Send(mail);
							wasSuccessfull = true;
							trys = 4;
						}
						catch (Exception innerEx)
						{
							log.ErrorFormat("Sending email alert failed #{0}: {1}",	trys, innerEx.Message);
							++trys;
							if(trys <= 3) { Thread.Sleep(500); }
						}
					} while (trys <= 3);
					mail.Dispose();
				}
				else
				{
					log.Error("Unable to send email because the sending account has not been configured,\r\nor its information was lost.");
				}
			}
			catch (Exception ex)
			{
				// Any other exception, including a null recipients or cc string at Split, is
				// logged and the method returns false.
				log.Error("Exception while sending email.", ex);
			}

			return wasSuccessfull;
		}
	}
}
