/*
 * Schedules one non-repeating Android local notification through the Area730 notifications plugin,
 * delayed by an hour, minute and second offset, and does nothing when the player has push sending
 * turned off.
 */
using UnityEngine;

using Area730.Notifications;

public class CNotiManager
{
	public enum eType { GHOST_MODE = 2 }

    // hour, min, sec
    // 타이틀, 내용, 티커
	public static void AddNoti(int id, string title, string body, string ticker, int hour, int min, int sec)
    {
        // The setting is checked before anything else, so with pushes off no notification is
        // scheduled and nothing under this id is cleared.
        if (false == CGameData.Instance.m_bIsSendPush)
        {
            return;
        }
        
        // Offset in seconds, which is multiplied by 1000 for setDelay; for example 1h 30m 0s gives
        // 5400 s, a delay of 5,400,000 ms.
        long afterTime = hour * 60 * 60 + min * 60 + sec;
		NotificationBuilder builder = new NotificationBuilder( id, title, body );
		// Clears anything held under this id before the new notification is scheduled with the
		// same id.
		AndroidNotifications.clear (id);
		
		builder.setTicker( ticker )
		.setDefaults( (int)NotificationDefaults.DEFAULT_SOUND )
		.setAlertOnlyOnce( true )
        .setDelay( afterTime * 1000 )
		.setRepeating( false )
		.setAutoCancel( true )
		.setGroup( "group_" + id )
		.setLargeIcon( "myLargeIcon" )
		.setSmallIcon( "mySmallIcon" )
		.setSound( "ses" );
		
		AndroidNotifications.scheduleNotification( builder.build() );
    }
}
