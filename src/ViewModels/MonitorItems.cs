/*
 * Holds display models for a member list and a channel list. The member item turns a status string
 * and an optional game name into a label, a colour brush and an avatar bitmap. Each of these is
 * computed on every read, not cached. The class raises no change notifications, so a binding shows
 * new values only when it reads again.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DashBoardEvent.Helpers;
using System.Windows;

namespace DashBoardEvent.ViewModels
{
    public sealed class DiscordMemberViewItem
    {
        public string AvatarUrl { get; set; }
        public string Username { get; set; } = Globals.AX5Oz2pWrapped;

        public string GameName { get; set; }
        public string Status { get; set; } = Globals.AX5Oz2pWrappedWtf2;

        /// <summary>
        /// A non-blank game name takes precedence over status. Otherwise four known statuses map to
        /// their own labels, and any other status, including null, maps to a fallback.
        /// </summary>
        public string PresenceText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(GameName))
                {
                    return Globals.cF1GWBWrapped + GameName;
                }

                switch (Status)
                {
                    case Globals.ctdfGWrapped:
                        return Globals.HeUGWBWrapped;

                    case Globals.JPTbGWrapped:
                        return Globals.HeUGWBWrappedWtf;

                    case Globals.JOTbGWrapped:
                        return Globals.HeUGWBWrappedWtf2;

                    case Globals.cthLjWrapped:
                        return Globals.WyVwqcWrapped;

                    default:
                        return Globals.CwWOhZNWrapped;
                }
            }
        }

        /// <summary>
        /// Only three statuses get their own colour. The fourth status that has a label above falls
        /// to the default brush along with unknown values. Each read parses the colour string and
        /// builds a new brush.
        /// </summary>
        public Brush StatusBrush
        {
            get
            {
                switch (Status)
                {
                    case Globals.ctdfGWrapped:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Globals.piUvRNWrapped));

                    case Globals.JPTbGWrapped:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Globals.cxmMwdKWrapped));

                    case Globals.JOTbGWrapped:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Globals.tqMeWrapped));

                    default:
                        return new SolidColorBrush((Color)ColorConverter.ConvertFromString(Globals.kl3NWrapped));
                }
            }
        }

        /// <summary>
        /// Returns null for a blank or unparsable absolute URL, and for any failure while loading.
        /// Every read builds a new bitmap.
        /// </summary>
        public BitmapImage AvatarImage
        {
            get
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(AvatarUrl))
                        return null;

                    var image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri(AvatarUrl, UriKind.Absolute);
                    // OnLoad reads a local image fully during EndInit, and Freeze makes it usable
                    // from other threads; a remote image is still downloading then and cannot be
                    // frozen, so it is returned unfrozen and shows once its download completes.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    // Bypasses any cached image for the same URI, so a changed avatar at an
                    // unchanged address is loaded again.
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.EndInit();
                    if (image.CanFreeze)
                        image.Freeze();
                    return image;
                }
                catch
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// Holds a channel's id, name and position with no defaults, so Id and Name start as null.
    /// </summary>
    public sealed class DiscordChannelViewItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
    }
}
