/*
 * Holds the program's fixed settings: names, version and file extensions, interface colors, and
 * paths under the user's application data folder. The const strings are compiled into any code
 * that uses them. The path properties re-read the environment on every call. The readonly fields
 * are computed once, when the class is first used, so the backup paths keep whatever AppDataDir
 * gave at that moment.
 */
using System.Drawing;
using System;

namespace BriteNia.Base
{
	public class Constants
	{
		public const string Version = "2.1.1";
		public const string ProgramExtension = "Pro";
		public const string SkinName = "Office 2010 Silver";
		public const string BackupRegFileExt = ".bkp";
		public const string BugEmail = "bug_report@vendor.example";
		public const string CompanyName = "BrateNix";
		public const string CompanySiteName = "http://vendor.example";
		public const string SupportEmail = "support@vendor.example";
		public const string OrderPage = "http://vendor.example/britenia8";
		public const string ProductPage = "http://vendor.example/britenia8";
		/// <summary>
		/// Evaluates at compile time to "BrateNix BriteNia8 2.1.1 Pro".
		/// </summary>
		public const string ProgramFullName = "BrateNix BriteNia8 " + Version + " " + ProgramExtension;
		public const string ProductName = "BriteNia8";
		public const string NewsID = "em8";
		public const string RegBackupFileExtension = "reg";
		public const string TempRegFileExt = ".tmp";
		public const int TrialLenght = 15;
		/// <summary>
		/// The placeholders {0} to {4} are filled by position, so the arguments must follow this
		/// order: product, user name, order id, machine id, machine name.
		/// </summary>
		public const string ActivationAddress = "http://ellipter.com/api/activate?product={0}&username={1}&orderid={2}&machineid={3}&machinename={4}";

		public static string AppDataDir
		{
			get
			{
				// This is read on every call. If APPDATA is unset, the null concatenates as empty,
				// giving the rooted path "\BrateNix\BriteNia8".
				return Environment.GetEnvironmentVariable("APPDATA") + "\\BrateNix\\BriteNia8";
			}
		}
		public static string DebugFile
		{
			get
			{
				// Rebuilt from AppDataDir on every read, so this path follows later changes to
				// APPDATA.
				return AppDataDir + "\\logs.txt";
			}
		}
		public static string HidenMessagesFile
		{
			get
			{
				return AppDataDir + "\\propshq.hdm";
			}
		}	

		public static readonly DateTime releaseDate = new DateTime(2013, 12, 3, 17, 42, 4);
		public static readonly bool IsFree = false;
		public static readonly bool IsW7 = true;
		public static readonly bool IsSpecial = false;

		/// <summary>
		/// Hot and cold states both resolve to SystemColors.ControlText, so they look the same.
		/// </summary>
		public static readonly Color HotColor = SystemColors.ControlText;
		public static readonly Color ColdColor = SystemColors.ControlText;
		public static readonly Color LinkColor = Color.FromArgb(62, 97, 200);
		public static readonly Color ContainerHeadeColor = Color.FromArgb(247, 248, 250);
		public static readonly Color ContainerHeadeTextColor = Color.Black;
		public static readonly Color TabHeaderColor = SystemColors.Control;
		public static readonly Color TabHeaderHighlightColor = Color.LightSteelBlue;
		public static readonly Color TabHeaderTextColor = SystemColors.ControlText;
		public static readonly Color TabHeaderTextHighlightColor = SystemColors.ControlText;
		public static readonly Color MainBackColor = Color.FromArgb(247, 248, 250);
		public static readonly Color MainForeColor = SystemColors.ControlText;
		/// <summary>
		/// Removing the dots turns "2.1.1" into 211. Different versions can collide; "2.11" and
		/// "21.1" both give 211.
		/// </summary>
		public static readonly int ProgramVersionInt = int.Parse(Version.Replace(".", ""));
		public static readonly string RegBackupFolderName = AppDataDir + "\\Backups";
		/// <summary>
		/// Field initializers run in text order, so RegBackupFolderName is already set here; moving
		/// this line above it would produce "\registry_backup".
		/// </summary>
		public static readonly string RegBackupFileName = RegBackupFolderName + "\\registry_backup";
		public static readonly Guid TimeBombGuid = new Guid("{F1BD535A-D507-4FA9-82AD-635E6885050C}");
    }
}
