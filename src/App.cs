using System;
using System.Windows;
using DashBoardEvent.Models;

namespace DashBoardEvent
{
    public sealed class App : Application
    {
        [STAThread]
        public static void Main()
        {
            DllLoader.Attach();
            new App().Run();
        }
    }
}
