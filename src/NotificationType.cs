/// <summary>
/// Kinds of notice passed to NotificationBar.AddNotification.
/// </summary>
public enum NotificationType {
	BONUS_UNLOCKED
}
