namespace TalraFen
{
    /// <summary>
    /// Interface for notification handler.
    /// </summary>
    public interface INotificationHandler
    {
        /// <summary>
        /// Both members take no arguments, so each implementation chooses the notification content
        /// itself.
        /// </summary>
        void ShowNotification();
        void CancelNotification();        
    }
}
