using System;
using UnityEngine;

namespace WelneBex
{
    /// <summary>
    /// A collection of Twitch.tv scopes.
    /// 
    /// Link for additional information: https://dev.twitch.tv/docs/authentication/#scopes
    /// </summary>
    [Serializable]
    public struct TwitchScopes
    {
        /// <summary>
        /// View profile information
        /// </summary>
        public bool userRead;
        /// <summary>
        /// Manage blocked users
        /// </summary>
        public bool userBlocksEdit;
        /// <summary>
        /// View list of blocked users
        /// </summary>
        public bool userBlocksRead;
        /// <summary>
        /// Manage a user's followings
        /// </summary>
        public bool userFollowsEdit;
        /// <summary>
        /// Read access to the channel that is being broadcasted to
        /// </summary>
        public bool channelRead;
        /// <summary>
        /// View channel editors
        /// </summary>
        public bool channelEditor;
        /// <summary>
        /// Run ad-commercial
        /// </summary>
        public bool channelCommercial;
        /// <summary>
        /// Manage stream key
        /// </summary>
        public bool channelStream;
        /// <summary>
        /// View a list of all subscribers
        /// </summary>
        public bool channelSubscriptions;
        /// <summary>
        /// View for a user that has subsribed to a channel
        /// </summary>
        public bool userSubscriptions;
        /// <summary>
        /// Check if a user is subscribed to a broadcaster
        /// </summary>
        public bool channelCheckSubscription;
        /// <summary>
        /// Log into a chat and send messages
        /// </summary>
        public bool chatLogin;

        /// <summary>
        /// Starts from the default struct text, then adds one line per scope flag.
        /// </summary>
        public override string ToString()
        {
            var str = base.ToString();

            str += "\nuserRead: " + userRead;
            str += "\nuserBlocksEdit: " + userBlocksEdit;
            str += "\nuserBlocksRead: " + userBlocksRead;
            str += "\nuserFollowsEdit: " + userFollowsEdit;
            str += "\nchannelRead: " + channelRead;
            str += "\nchannelEditor: " + channelEditor;
            str += "\nchannelCommercial: " + channelCommercial;
            str += "\nchannelStream: " + channelStream;
            str += "\nchannelSubscriptions: " + channelSubscriptions;
            str += "\nuserSubscriptions: " + userSubscriptions;
            str += "\nchannelCheckSubscription: " + channelCheckSubscription;
            str += "\nchatLogin: " + chatLogin;

            return str;
        }
    }
}
