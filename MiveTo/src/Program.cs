using System;
using System.Windows.Forms;
using MiveTo;

namespace MiveTo
{
    /// <summary>
    /// Contains the entry point of the program.
    /// </summary>
	static class Program 
	{
        #region FULL SCREEN
        public static fullScreen fse;
        #endregion
        /// <summary>
        /// The main program function.
        /// </summary>
        [MTAThread()]
		static void Main() 
		{
            try
            {
                #region FULL SCREEN
                //Add Full Screen
                fse = new fullScreen();               
                //Save Reg Full Screen
                Lockdown.LockDown.SaveRegistryFullScreen();//Salva o status atual da Task Bar
                // The current registry setting is saved just before this, so it must be saved
                // before being overwritten here.
                Lockdown.LockDown.SetRegistryFullScreen(true, false, false);
                #endregion

                Application.Run(new MainForm());
            }
            catch (Exception err)
            {
                SysLog.Write(string.Format("Exception MAIN:{0}",err.Message));
                ConfirmScanDialog.ShowDialog("MAIN:"+err.Message, MessageBoxButtons.OK);
            }
            #region FULL SCREEN
            // This runs after Application.Run returns or after the catch, restoring normal mode on
            // exit; if fullScreen's constructor threw, fse is null here and only the registry is reset.
            if (fse != null)
                fse.Unload();
            Lockdown.LockDown.SetRegistryFullScreen(false, false, false);
            #endregion
        }
	}
}
