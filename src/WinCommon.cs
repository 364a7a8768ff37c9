/*
 * Runs a delegate with zero, one or two arguments. On any exception it logs the exception under
 * the caller's name and shows it in an error message box instead of letting it propagate.
 */
using System;
using NLog;
using System.Windows;

namespace StopGame
{
    public static class WinCommon
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        public static void Arg1ExceptionLogging(Utility.Arg1Action aMethod, object aArg, string aCaller, string aDesc)
        {
            try
            {
                aMethod(aArg);
            }
            catch (Exception ex)
            {
                logger.Error(aCaller + ": got ex: " + ex);
                MessageBox.Show(aDesc + " got ex: " + ex, "Error");
            }
        }

        public static void Arg2ExceptionLogging(Utility.Arg2Action aMethod, object aArg1, object aArg2 , string aCaller, string aDesc)
        {
            try
            {
                aMethod(aArg1,aArg2);
            }
            catch (Exception ex)
            {
                logger.Error(aCaller + ": got ex: " + ex);
                MessageBox.Show(aDesc + " got ex: " + ex, "Error");
            }
        }
        /// <summary>
        /// Unlike the two argument wrappers, the message box shows only ex.Message, while the log
        /// still gets the full exception text.
        /// </summary>
        public static void ButtonActionExceptionLogging(Utility.ButtonAction aMethod, string aCaller, string aDesc)
        {
            try
            {
                aMethod();
            }
            catch (Exception ex)
            {
                logger.Error(aCaller + ": got ex: " + ex);
                MessageBox.Show(aDesc + " got ex: " + ex.Message, "Error");
            }
        }
    }
}
