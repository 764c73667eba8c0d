using System;

namespace MiveTo
{
    // Completion callbacks of ScannerService's background calls, run on the UI thread; exception
    // is null on success.
    public delegate void LoginCompleted(object sender, Exception exception);

    public delegate void GetAllowedUsersCompleted(object sender, string[] result, Exception exception);

    public delegate void ActivateFlightCompleted(object sender, Exception exception);

    public delegate void SendUpdateLocationCompleted(object sender, Exception exception);
}
