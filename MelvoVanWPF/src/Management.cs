/*
 * Keeps licensing state in a small key/value store: a Base64-encoded, semicolon-separated file
 * under the common application data folder. Activation, trial-period and machine-identity checks
 * are built on top of it. Every public getter and setter goes through GetValue or SetValue, and
 * both call ReadData, so each access rereads the whole file and each write rewrites every key.
 * Trial dates are stored as day-aligned tick counts from GetTicks and compared with today's count
 * to get elapsed days. Most methods log exceptions and return a fallback value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Data;
using NLog;
using Microsoft.Win32;

namespace MelvoVanWPF
{
    public class Management
    {
        /// <summary>
        /// One shared logger used by every catch block in this class.
        /// </summary>
        public static Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// IsExpired compares elapsed days against this limit with a strict greater-than, so day 20
        /// still counts as inside the trial and day 21 does not.
        /// </summary>
        private const int TRIAL_DAYS = 20;

        #region Registry

        /// <summary>
        /// Returns null when the key is absent. If ReadData failed and returned null, ContainsKey
        /// throws; that exception is caught here and null is returned as well.
        /// </summary>
        private static string GetValue(string key)
        {
            try
            {
                string strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Callemex","config.dat");
                Dictionary<string, string> vals = ReadData();
                if (vals.ContainsKey(key)) return vals[key];
                return null;

                
            }
            catch (Exception e)
            {
                // Log error
                _Logger.ErrorException("Could not read binary data", e);
                return null;
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the file does not exist yet, and null on any failure
        /// such as bad Base64 or an odd number of fields. Convert.FromBase64String ignores
        /// whitespace, so the line breaks that SetValue inserts decode cleanly.
        /// </summary>
        private static Dictionary<string, string> ReadData()
        {
            try
            {
                // create a new dictionary for storing our values
                Dictionary<string, string> settings = new Dictionary<string, string>();

                // build our Data file path/name from various Environment settings.  
                // alternatively we could just calculate it relative to the application path.
                string strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Callemex", "config.dat");

                // check to see if we have a state file as the user may be running our application for the first time.
                if (File.Exists(strPath))
                {
                    // decode file contents using Base64
                    string values = Encoding.ASCII.GetString(Convert.FromBase64String(File.ReadAllText(strPath)));

                    // split our data on the ';' character and then loop 2 params at a time and assigning to our dictionary.
                    // we could obviously use XML or other data layout here.
                    string[] vals = values.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    // Fields are read in pairs, so "A;1;B;2" gives {A:1, B:2}. A repeated key
                    // keeps its first value. An odd field count makes vals[x + 1] go out of range,
                    // which sends control to the catch block.
                    for (int x = 0; x < vals.Length; x += 2)
                    {
                        if (!settings.ContainsKey(vals[x]))
                            settings.Add(vals[x], vals[x + 1]);
                    }
                }

                // return dictionary containing our values
                return settings;
            }
            catch (Exception e)
            {
                // Log error
                _Logger.ErrorException("Could not read binary data", e);
                return null;
            }

        }
        
        /// <summary>
        /// Performs a read-modify-write of the whole file. If ReadData returned null, ContainsKey
        /// throws, so nothing is written and false is returned. Keys and values must not contain
        /// ';', because that would shift the pairing on the next read.
        /// </summary>
        private static bool SetValue(string key, string value)
        {
           
            try
            {
                // build our Data file path/name from various Environment settings.  
                // alternatively we could just calculate it relative to the application path.
                string strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Callemex", "config.dat");

                
                Dictionary<string, string> vals = ReadData();
                if (!vals.ContainsKey(key))
                    vals.Add(key, value);
                else vals[key] = value;
                // Rebuilds the flat "key;value;key;value" form that ReadData splits.
                // Encoding.ASCII writes '?' in place of any non-ASCII character.
                string values = string.Join(";", vals.Select(kv => kv.Key + ";" + kv.Value).ToArray());
                byte[] data = Encoding.ASCII.GetBytes(values);

                // put our data in our file and encode with Base64.
                Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                // InsertLineBreaks wraps the Base64 text every 76 characters.
                File.WriteAllText(strPath, Convert.ToBase64String(data, Base64FormattingOptions.InsertLineBreaks));

                return true;
            }
            catch (Exception e)
            {
                // Log error
                _Logger.ErrorException("Could not write binary data", e);
                return false;
            }
        }

        #endregion

        #region Activation

        /// <summary>
        /// The null and empty checks short-circuit ahead of ValidatePostActivation, which would
        /// throw on a null activation code.
        /// </summary>
        public static bool IsActivated()
        {
            try
            {
                string email = GetValue("User");
                string actcode = GetValue("ActivationID");

                return !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(actcode) && ValidatePostActivation(email, actcode);
                                
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not test activation id", e);
                return false;
            }
        }

        /// <summary>
        /// A missing user is replaced by placeholder text, but the activation code can still be
        /// null. After an exception, both members of the returned pair are null.
        /// </summary>
        public static KeyValuePair<string, string> GetUserActivation()
        {
            try
            {
                string email = GetValue("User") ?? "UNREGISTRED USER";
                string actcode = GetValue("ActivationID");

                return new KeyValuePair<string, string>(email, actcode);

            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not get user and activation id", e);
                return new KeyValuePair<string, string>();
            }
        }

        /// <summary>
        /// Makes two separate writes, User first and then ActivationID; each one rereads and
        /// rewrites the file.
        /// </summary>
        public static bool SetUserActivation(string email, string activationID)
        {
            try
            {
                SetValue("User", email);
                SetValue("ActivationID", activationID);
                return true;
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not set user activation", e);
                return false;
            }
        }

        #endregion

        #region Expiration

        /// <summary>
        /// Checks only that RunDate exists, not that it parses.
        /// </summary>
        public static bool IsFirstRunDateSet()
        {
            try
            {
                string startDate = GetValue("RunDate");

                return !string.IsNullOrEmpty(startDate);
                                
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not get run date", e);
                return false;
            }
        }

        /// <summary>
        /// Falls back to "expired" when RunDate is missing, zero or negative, later than today, or
        /// unparsable (long.Parse throws and the catch returns true). Example: stored day 100 and
        /// today day 121 gives 21 days, which exceeds 20, so it is expired; today day 120 gives 20
        /// days, so it is not.
        /// </summary>
        public static bool IsExpired()
        {
            try
            {
                string startDate = GetValue("RunDate");

                if (!string.IsNullOrEmpty(startDate))
                {

                    long fTicks = long.Parse(startDate);

                    if (fTicks > 0)
                    {

                        // The TimeSpans only wrap the two tick counts so their difference can be
                        // read as days.
                        TimeSpan fspan = new TimeSpan(fTicks);
                        TimeSpan tspan = new TimeSpan(GetTicks());

                        if (fspan <= tspan)
                        {
                            double days = tspan.Subtract(fspan).TotalDays;
                            return days > TRIAL_DAYS;
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not test activation id", e);
                return true;
            }
        }

        /// <summary>
        /// Returns the days elapsed since the first run, not the days remaining. It returns
        /// int.MaxValue in the same cases where IsExpired falls back to true. Both tick counts are
        /// midnight-aligned, so Days has no fraction to drop.
        /// </summary>
        public static int GetTrialDays()
        {
            try
            {
                string startDate = GetValue("RunDate");

                if (!string.IsNullOrEmpty(startDate))
                {

                    long fTicks = long.Parse(startDate);

                    if (fTicks > 0)
                    {                        
                        TimeSpan fspan = new TimeSpan(fTicks);
                        TimeSpan tspan = new TimeSpan(GetTicks());

                        if (fspan <= tspan)
                        {
                            double days = tspan.Subtract(fspan).Days;
                            return (int)days;
                        }
                    }
                }

                return int.MaxValue;
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not test activation id", e);
                return int.MaxValue;
            }
        }
                    
        /// <summary>
        /// Overwrites any existing RunDate, which restarts the count; IsFirstRunDateSet lets a
        /// caller check for one first.
        /// </summary>
        public static bool SetFirstRunDate()
        {
            try
            {
                SetValue("RunDate", GetTicks().ToString());
                return true;
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not set first run date", e);
                return false;
            }
        }
        /// <summary>
        /// Nothing in this class reads LastRunDate back.
        /// </summary>
        public static bool SetLastRunDate()
        {
            try
            {
                SetValue("LastRunDate", GetTicks().ToString());
                return true;
            }
            catch (Exception e)
            {
                Management._Logger.ErrorException("Could not set last run date", e);
                return false;
            }
        }

        /// <summary>
        /// Counts ticks from a fixed base date to local midnight today, so the result is always a
        /// whole number of days. Ten days after the base date gives 10 × 864,000,000,000 =
        /// 8,640,000,000,000 ticks. A clock set before the base date gives a negative value, which
        /// IsExpired treats as expired.
        /// </summary>
        private static long GetTicks()
        {
            DateTime fdate = new DateTime(2010, 5, 1);

            DateTime tdate = DateTime.Today;

            long ftics = tdate.Ticks - fdate.Ticks;
            TimeSpan span = new TimeSpan(ftics);

            return ftics;
        }

        #endregion


        #region Computer

        /// <summary>
        /// Joins the processor ID and the baseboard serial, either of which may be empty, hashes
        /// the UTF-8 bytes with MD5, and formats the 16 bytes with the ToAsciiString extension. WMI
        /// errors are not caught here.
        /// </summary>
        public static string GetComputerID()
        {
            string cpuid = GetProcessorID();
            string serial = GetBaseboardID();
            
            new MD5CryptoServiceProvider();
            string md5 = cpuid + serial;
            //compute md5 hash
            byte[] hash =
                MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(md5));
            //convert byte array to hex string
            return hash.ToAsciiString();            
        }

        /// <summary>
        /// Returns the first non-null ProcessorId that the WMI query yields; on machines with
        /// several processors, later ones are ignored. Returns an empty string if none is found.
        /// </summary>
        public static string GetProcessorID()
        {
            using (ManagementObjectSearcher moSearch = new ManagementObjectSearcher("select ProcessorId FROM Win32_Processor"))
            {
                ManagementObjectCollection moCollection = moSearch.Get();

                foreach (ManagementObject mo in moCollection)
                {
                    foreach (PropertyData p in mo.Properties)
                    {
                        if (p.Value != null && p.Name.Equals("ProcessorId", StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Value.ToString();
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same scan as GetProcessorID, for the first non-null baseboard SerialNumber.
        /// </summary>
        public static string GetBaseboardID()
        {
            using (ManagementObjectSearcher moSearch = new ManagementObjectSearcher("select SerialNumber FROM Win32_BaseBoard"))
            {
                ManagementObjectCollection moCollection = moSearch.Get();

                foreach (ManagementObject mo in moCollection)
                {
                    foreach (PropertyData p in mo.Properties)
                    {
                        if (p.Value != null && p.Name.Equals("SerialNumber", StringComparison.OrdinalIgnoreCase))
                        {
                            return p.Value.ToString();
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Dashes are stripped from the code, which is then compared, ignoring case, against the
        /// MD5 of the ASCII email alone and of the email followed by 1 through 99: 100 candidates
        /// in all. Each hash is formatted with ToAsciiKeyString. A null activationID throws at
        /// Replace.
        /// </summary>
        public static bool ValidatePostActivation(string email, string activationID)
        {
            MD5CryptoServiceProvider frandom = new MD5CryptoServiceProvider();

            activationID = activationID.Replace("-", string.Empty);

            try
            {
                for (int i = 0; i < 100; i++)
                {
                    var resid = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(email + (i > 0 ? i.ToString() : string.Empty)));

                    if (activationID.Equals(resid.ToAsciiKeyString(), StringComparison.OrdinalIgnoreCase)) return true;
                }
            }
            finally
            {
                // Clears the provider created above, whether or not a match was found.
                frandom.Clear();
            }

            return false;
                
        }
                
        #endregion
    }
}

namespace MelvoVanWPF.Common
{
    #region Check Box Converter

    /// <summary>
    /// Negates in both directions, so a two-way binding through it stays consistent. The value must
    /// be a non-null bool for the cast to succeed.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)value;
        }
    }
    #endregion
}
