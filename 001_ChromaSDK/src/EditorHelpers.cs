/*
 * Finds a top-level window owned by the running process, moves or resizes it through the Win32
 * user32 API, and runs shell commands through cmd.exe. GetMainWindow drives EnumWindows with
 * EnumWindowsCallBack, which stores its match in the shared static mainWindow. SetPosition then
 * passes that handle to SetWindowPos. ExecuteCommand either blocks and logs a command's output, or
 * starts the command and keeps its Process in a static list.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

public class EditorHelpers : MonoBehaviour {

    private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);


    [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
    private static extern bool SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int Y, int cx, int cy, int wFlags);

    [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
    private static extern int GetWindowThreadProcessId(IntPtr handle, out uint processId);

    [DllImport("user32.dll", EntryPoint = "EnumWindows")]
    private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr extraData);

    /// <summary>
    /// Holds the last match. If enumeration finds no window of this process, GetMainWindow returns
    /// whatever was stored before, which starts as IntPtr.Zero.
    /// </summary>
    public static IntPtr mainWindow = IntPtr.Zero;

    public static bool EnumWindowsCallBack(IntPtr hWnd, IntPtr lParam)
    {
        uint windowProcessId;
        uint id = (uint)System.Diagnostics.Process.GetCurrentProcess().Id;
        GetWindowThreadProcessId(hWnd, out windowProcessId);

        if (windowProcessId == id)
        {
            mainWindow = hWnd;
            // Returning false stops EnumWindows, so the first window of this process in
            // enumeration order wins.
            return false;
        }
            
        return true;
    }

    public static IntPtr GetMainWindow()
    {
        EnumWindows(EnumWindowsCallBack, IntPtr.Zero);
        return mainWindow;
    }

    public static void SetPosition(int x, int y, int resX = 0, int resY = 0)
    {
        IntPtr hwnd = GetMainWindow();

        // Insert-after 0 is HWND_TOP and flag 1 is SWP_NOSIZE. When either size is 0, as with the
        // defaults, only the position changes; 1920x1080 gives flag 0, which resizes as well.
        SetWindowPos(hwnd, 0, x, y, resX, resY, resX * resY == 0 ? 1 : 0);
    }

    private static List<System.Diagnostics.Process> pendingProcesses = new List<System.Diagnostics.Process>();

    public static void ExecuteCommand(string dir, string command, bool wait_exit)
    {
        // Only logged; the child process runs in dir, not in this directory.
        string prekCmd = System.IO.Directory.GetCurrentDirectory();

        Debug.Log("Running " + dir + "/" + command + " // Working dir = " + prekCmd);

        System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/c " + command);
        info.CreateNoWindow = true;
        info.UseShellExecute = false;
        info.WorkingDirectory = dir;
        info.RedirectStandardError = true;
        info.RedirectStandardOutput = true;

        System.Diagnostics.Process process = System.Diagnostics.Process.Start(info);


        // Output and error are redirected in both branches; they are logged here, and without waiting
        // they are drained without logging.
        if (wait_exit)
        {
            // Handlers are attached before BeginOutputReadLine and BeginErrorReadLine start the
            // asynchronous reads, so no line is missed. At end of stream Data is null, which logs
            // an empty line.
            process.OutputDataReceived += (object sender, System.Diagnostics.DataReceivedEventArgs e) =>
            {
                Debug.Log(command + ": Output >>" + e.Data);
            };
            process.BeginOutputReadLine();

            process.ErrorDataReceived += (object sender, System.Diagnostics.DataReceivedEventArgs e) =>
            {
                Debug.Log(command + ": Error >>" + e.Data);
            };
            process.BeginErrorReadLine();

            process.WaitForExit();

            int exitCode = process.ExitCode;
            Debug.Log("ExitCode: " + exitCode);
            process.Close();
        }
        else
        {
            // The static list keeps a reference to the Process while its streams are read.
            pendingProcesses.Add(process);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }
    }

}
