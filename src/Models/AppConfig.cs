using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using DashBoardEvent.Helpers;
using DashBoardEvent.ViewModels;
using Microsoft.VisualBasic.FileIO;
using Wpf.Ui.Appearance;

namespace DashBoardEvent.Models
{
    /// <summary>
    /// Estrutura raiz da configuração.
    /// Concentra licença, preferências do usuário e executáveis configurados.
    /// </summary>
    public sealed class AppConfig
    {
        /// <summary>
        /// Initializers keep sections non-null when a saved configuration omits them during JSON
        /// deserialization.
        /// </summary>
        public LicenseConfig License { get; set; } = new LicenseConfig();
        public UserSettings Settings { get; set; } = new UserSettings();
        public List<ExecutableConfig> Executables { get; set; } = new List<ExecutableConfig>();
    }

    /// <summary>
    /// Configurações relacionadas à licença.
    /// </summary>
    public sealed class LicenseConfig
    {
        public string Serial { get; set; } = string.Empty;
    }

    /// <summary>
    /// Preferências de interface e notificações do usuário.
    /// </summary>
    public sealed class UserSettings
    {
        /// <summary>
        /// These defaults apply to any setting absent from the stored file. Volume is stored as an
        /// int that defaults to 100, and reminders default to 5 minutes before an event.
        /// </summary>
        public string Language { get; set; } = "en-US";
        public bool EnableSoundAlert { get; set; } = true;
        public bool EnablePushNotification { get; set; } = true;
        public int SoundVolume { get; set; } = 100;
        public int NotifyMinutesBeforeEvent { get; set; } = 5;
        /// <summary>
        /// The default notification type is "Discord".
        /// </summary>
        public string NotificationType { get; set; } = "Discord";
    }
}
