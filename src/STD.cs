/*
 * Keeps player session values and option switches in a lazily created singleton, most of them
 * persisted as text through Net_ST.I's LOADTEXT/SAVETEXT store. The constructor reads each stored
 * value once into a backing field. Getters return that field, and setters update it and write it
 * back. The class also schedules weekly reminder notifications through STM.I: it cancels every
 * pending notification, then queues four notifications one week apart for each chosen weekday.
 * Changing OPTION_NOTI immediately reschedules or clears them.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
public class STD
{
    public string m_myNick = string.Empty;
    public string m_myNewMail = "0";
    public VIEW_STATE m_isView_MainPolicy;
    public VIEW_STATE m_isView_MainNotice;
    public VIEW_STATE m_isView_MainAttendance;
    public VIEW_STATE m_isView_MainOthergame;
    public int m_attendanceCount;
    public int m_server_app_ver;
    public string m_skeleton_json = string.Empty;
    /// <summary>
    /// This property has no backing field. Each get reads the stored text, and only the exact
    /// string "true" counts as true, so a missing key reads as false.
    /// </summary>
    public bool MAINMENU_POLICY
    {
        get
        {
            return Net_ST.I.LOADTEXT("MAINMENU_POLICY", "false") == "true";
        }
        set
        {
            Net_ST.I.SAVETEXT("MAINMENU_POLICY", value ? "true" : "false");
        }
    }

    private bool m_isBGM = true;
    public bool OPTION_BGM
    {
        get
        {
            return m_isBGM;
        }
        set
        {
            this.m_isBGM = value;
            Net_ST.I.SAVETEXT("OPTION_BGM", value ? "true" : "false");
        }
    }

    private bool m_isFX = true;
    public bool OPTION_FX
    {
        get
        {
            return m_isFX;
        }
        set
        {
            this.m_isFX = value;
            Net_ST.I.SAVETEXT("OPTION_FX", value ? "true" : "false");
        }
    }

    private bool m_isNOTI = true;
    public bool OPTION_NOTI
    {
		get{
			return m_isNOTI;
		}
		set{
			m_isNOTI = value;
			Net_ST.I.SAVETEXT("OPTION_NOTI", value ? "true" : "false");
			// The value is saved before Local_Push1 runs, so that method sees the new setting.
			// Turning notifications off leaves everything cancelled; turning them on queues them
			// again.
			Local_Push1();
		}
    }

    private string m_textSTAGE = string.Empty;
    public string PLAYING_STAGE
    {
        get
        {
            return m_textSTAGE;
        }
        set
        {
            m_textSTAGE = value;
            Net_ST.I.SAVETEXT("PLAYING_STAGE", value);
        }
    }
    private int m_textRANK = 0;
    public int PLAYING_RANK
    {
        get
        {
            return m_textRANK;
        }
        set
        {
            m_textRANK = value;
            Net_ST.I.SAVETEXT("PLAYING_RANK", value.ToString());
        }
    }
    private int m_textPOINT = 100; //기본은 100별
    public int PLAYING_POINT
    {
        get
        {
            return m_textPOINT;
        }
        set
        {
            m_textPOINT = value;
            Net_ST.I.SAVETEXT("PLAYING_POINT", value.ToString());
        }
    }
    private static STD instance;
    /// <summary>
    /// The instance is created on first access. Its constructor reads every persisted option, so
    /// Net_ST.I must already be usable at that point.
    /// </summary>
    public static STD I
    {
        get
        {
            if (null == instance)
                instance = new STD();
            return instance;
        }
    }
    private STD()
    {
        // Missing keys fall back to the defaults passed here. For the flags, any stored text other
        // than "true" reads as false.
        m_isBGM = Net_ST.I.LOADTEXT("OPTION_BGM", "true") == "true";
        m_isFX = Net_ST.I.LOADTEXT("OPTION_FX", "true") == "true";
        m_isNOTI = Net_ST.I.LOADTEXT("OPTION_NOTI", "true") == "true";
        m_textSTAGE = Net_ST.I.LOADTEXT("PLAYING_STAGE", "- / -");
        // int.Parse expects the integer text that the setters write. A missing rank gives 0 and
        // missing points give 100.
        m_textRANK = int.Parse(Net_ST.I.LOADTEXT("PLAYING_RANK", "0"));
        m_textPOINT = int.Parse(Net_ST.I.LOADTEXT("PLAYING_POINT", "100"));
    }

    /// <summary>
    /// Queues 12:30 reminders for all seven days through FourWeekPush. Cancelling everything first
    /// keeps repeated calls from stacking duplicates.
    /// </summary>
    public void Local_Push() 
	{
        STM.I.Local_PUSH_CancelAll();

        if (OPTION_NOTI)
        {
            FourWeekPush(DayOfWeek.Monday);
            FourWeekPush(DayOfWeek.Tuesday);
            FourWeekPush(DayOfWeek.Wednesday);
            FourWeekPush(DayOfWeek.Thursday);
            FourWeekPush(DayOfWeek.Friday);
            FourWeekPush(DayOfWeek.Saturday);
            FourWeekPush(DayOfWeek.Sunday);
        }
    }
    /// <summary>
    /// Finds the next occurrence of the weekday at 12:30. On that weekday before 12:30 it stays
    /// today, and at or after 12:30 it moves a week ahead. On any other day it steps forward one
    /// day at a time. Example: on Wednesday at 13:00, Wednesday gives next Wednesday 12:30 and
    /// Friday gives the date two days on.
    /// </summary>
    private void FourWeekPush(DayOfWeek _dayofWeek) 
	{
		DateTime dtAlarmTime = DateTime.Now;
		if (dtAlarmTime.DayOfWeek == _dayofWeek) {
			if (dtAlarmTime.Hour > 12 || (dtAlarmTime.Hour == 12 && dtAlarmTime.Minute >= 30)) {
				dtAlarmTime = dtAlarmTime.AddDays(7);
			}
		} else {
			while (dtAlarmTime.DayOfWeek != _dayofWeek) {
				dtAlarmTime = dtAlarmTime.AddDays(1);
			}
		}

		// Only the date is kept from the stepped value; the time is reset to exactly 12:30:00.
		DateTime dr_time = new DateTime(dtAlarmTime.Year, dtAlarmTime.Month, dtAlarmTime.Day, 12, 30, 0);

        LocalizeAppName koAppName = G.BuildSettings.LocalizedAppNames.FirstOrDefault(p => p.AndroidKey == "ko");
        string appName = koAppName != null ? STM.I.Trans(koAppName.AppName) : G.BuildSettings.DefaultLocalizedAppName.AppName;


        // Delays are whole seconds from now. IDs combine a digit with the weekday name, so each
        // weekday owns four distinct notifications.
        STM.I.Local_PUSH("LocalPush0" + _dayofWeek, "100 " + STM.I.Trans("별"), "100 " + STM.I.Trans("별") + "\r\n" + STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능"),
            (int)(dr_time - DateTime.Now).TotalSeconds);

		// 604800 seconds, one week, which offsets the second to fourth notifications.
		int week_sec = 60 * 60 * 24 * 7;

        STM.I.Local_PUSH("LocalPush1" + _dayofWeek, "100 " + STM.I.Trans("별"), "100 " + STM.I.Trans("별") + "\r\n" + STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능"),
			(int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 1);

        STM.I.Local_PUSH("LocalPush2" + _dayofWeek, "100 " + STM.I.Trans("별"), "100 " + STM.I.Trans("별") + "\r\n" + STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능"),
			(int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 2);

        STM.I.Local_PUSH("LocalPush3" + _dayofWeek, "100 " + STM.I.Trans("별"), "100 " + STM.I.Trans("별") + "\r\n" + STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능"),
			(int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 3);
    }

    /// <summary>
    /// The publisher type picks the schedule. The two listed types get all seven days, weekdays at
    /// 18:00 and weekends at 12:30; any other type gets only Wednesday and Saturday at 12:30.
    /// </summary>
    public void Local_Push1()
    {
        STM.I.Local_PUSH_CancelAll();
        if (OPTION_NOTI)
        {
            if (G.BuildSettings.PublisherType == PublisherType.Beltenex || G.BuildSettings.PublisherType == PublisherType.Beltenexmolpay)
            {
                FourWeekPush1(DayOfWeek.Monday, 18, 0);
                FourWeekPush1(DayOfWeek.Tuesday, 18, 0);
                FourWeekPush1(DayOfWeek.Wednesday, 18, 0);
                FourWeekPush1(DayOfWeek.Thursday, 18, 0);
                FourWeekPush1(DayOfWeek.Friday, 18, 0);
                FourWeekPush1(DayOfWeek.Saturday, 12, 30);
                FourWeekPush1(DayOfWeek.Sunday, 12, 30);
            }
            else
            {
                FourWeekPush1(DayOfWeek.Wednesday, 12, 30);
                FourWeekPush1(DayOfWeek.Saturday, 12, 30);
            }
        }
    }
    /// <summary>
    /// Uses the same next-occurrence rule as FourWeekPush, with the given time. Today counts only
    /// while the current hour and minute are still before it. Example: for Saturday 12:30, a call
    /// on Saturday at 12:29 schedules today, and a call at 12:30 schedules next Saturday.
    /// </summary>
    private void FourWeekPush1(DayOfWeek dayofWeek, int hour, int minute)
    {
        DateTime dtAlarmTime = DateTime.Now;
        if (dtAlarmTime.DayOfWeek == dayofWeek)
        {
            if (dtAlarmTime.Hour > hour || (dtAlarmTime.Hour == hour && dtAlarmTime.Minute >= minute))
            {
                dtAlarmTime = dtAlarmTime.AddDays(7);
            }
        }
        else
        {
            while (dtAlarmTime.DayOfWeek != dayofWeek)
            {
                dtAlarmTime = dtAlarmTime.AddDays(1);
            }
        }

        DateTime dr_time = new DateTime(dtAlarmTime.Year, dtAlarmTime.Month, dtAlarmTime.Day, hour, minute, 0);

        string pushSubject = string.Empty;
        string pushMessage = string.Empty;

        if (G.BuildSettings.PublisherType == PublisherType.Beltenex || G.BuildSettings.PublisherType == PublisherType.Beltenexmolpay)
        {
            // For the listed publishers the subject stays empty on iOS, and the message differs
            // between weekend and weekday.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                pushSubject = "Rocket Escape";
            }
            if (dayofWeek == DayOfWeek.Saturday || dayofWeek == DayOfWeek.Sunday)
            {
                pushMessage = STM.I.Trans("지금 출발하시면 우주여행이 무료!!");
            }
            else
            {
                pushMessage = STM.I.Trans("로켓 발사 5분 전 입니다.");
            }
        }
        else
        {
            pushMessage = STM.I.Trans("(Push) '환경설정'에서 ON/OFF 가능");
            // Both branches set the same subject. On iOS the subject is also put in front of the
            // message body, separated by CRLF.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                pushSubject = "100 " + STM.I.Trans("별");
            }
            else
            {
                pushSubject = "100 " + STM.I.Trans("별");
                pushMessage = pushSubject + "\r\n" + pushMessage;
            }
        }

        // The weekPush prefix keeps these IDs apart from the LocalPush IDs used by FourWeekPush.
        STM.I.Local_PUSH("weekPush0" + dayofWeek, pushSubject, pushMessage, (int)(dr_time - DateTime.Now).TotalSeconds);

        int week_sec = 60 * 60 * 24 * 7;

        STM.I.Local_PUSH("weekPush1" + dayofWeek, pushSubject, pushMessage, (int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 1);

        STM.I.Local_PUSH("weekPush2" + dayofWeek, pushSubject, pushMessage, (int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 2);

        STM.I.Local_PUSH("weekPush3" + dayofWeek, pushSubject, pushMessage, (int)(dr_time - DateTime.Now).TotalSeconds + week_sec * 3);
    }
}
