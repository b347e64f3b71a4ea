namespace BlueDataPushClient.Model.Config
{
    /// <summary>
    /// BluePushData Notification parent class
    /// </summary>
    [System.Serializable]
    public abstract class BlueNotification
    {
        /// <summary>
        /// Each subclass decides what notifying does; EmailNotification's version has an empty
        /// body.
        /// </summary>
        public abstract void Notify();
    }
}
