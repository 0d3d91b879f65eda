/*
 * Drives relays on an MCC digital board, one bit per camera number. GetFirstMccBoard tries board
 * numbers from 0 upward and wraps the first board that reports a name. OpenRelay switches that
 * camera's bit on and, only if that worked, schedules it to switch off after the given delay.
 * Every switch goes through SwitchRelay, which raises OnMccEvent and returns the board's error
 * text, or null on success. EventInformation and MccEventArgs carry the alarm's camera number,
 * description and time to subscribers.
 */
using System;
using System.Threading.Tasks;
using MccDaq;
using SelvoVan.AlarmWatchHealthMonitorCommon;

namespace SelvoVan.Interfaces.AlarmWatchPlugIns.AWPICMcc.AWPICMccInterface
{
    public class EventInformation
    {
        public readonly short CameraNumber;
        public readonly string Description;
        public readonly DateTime TimeCode;

        public EventInformation(short cameraNumber, string description, DateTime timeCode)
        {
            CameraNumber = cameraNumber;
            Description = description;
            TimeCode = timeCode;
        }
    }

    public class MccEventArgs : EventArgs
    {
        public readonly string Message;
        public readonly EventInformation EventInfo;
        public readonly Severity Severity;

        public MccEventArgs(string message, EventInformation eventInfo, Severity severity)
        {
            Message = message;
            EventInfo = eventInfo;
            Severity = severity;
        }
    }

    public interface IMccBoardInterface
    {
        event EventHandler<MccEventArgs> OnMccEvent;

        void OpenRelay(EventInformation eventInfo, int relayOpenTime);
    }

    public class MccInterface : IMccBoardInterface
    {
        readonly MccBoard mccBoard;

        public event EventHandler<MccEventArgs> OnMccEvent;

        /// <summary>
        /// Private, so instances come only from GetFirstMccBoard.
        /// </summary>
        MccInterface(MccBoard mccBoard)
        {
            this.mccBoard = mccBoard;
        }

        public static MccInterface GetFirstMccBoard()
        {
            for (var boardNum = 0; boardNum < MccBoard.NumBoards; boardNum++)
            {
                var mccBoard = new MccBoard(boardNum);
                // A board with an empty name counts as not installed.
                if (!string.IsNullOrEmpty(mccBoard.BoardName))
                {
                    return new MccInterface(mccBoard);
                }
            }
            // Null when no board has a name, so callers must check before use.
            return null;
        }

        public void OpenRelay(EventInformation eventInfo, int relayOpenTime)
        {
            // A failed open schedules no close. With relayOpenTime 1000, the relay opens now and
            // closes about a second later.
            if (SwitchRelay(eventInfo, true) == null)
            {
                // The close runs on a thread-pool thread, so OnMccEvent can be raised off the
                // caller's thread. Its error is reported only through that event.
                Task.Delay(relayOpenTime).ContinueWith(task => SwitchRelay(eventInfo, false), TaskScheduler.Default);
            }
        }

        string SwitchRelay(EventInformation eventInfo, bool open)
        {
            // The camera number is the bit number unchanged: camera 2 switches bit 2.
            var error = mccBoard.DBitOut(eventInfo.CameraNumber, open);
            // With no subscriber the relay still switches and the error is still returned, but
            // nothing is reported.
            if (OnMccEvent != null)
            {
                // Opening camera 2 without error gives "Relay 2 opened" at Information severity.
                // Otherwise the error text is sent at Error severity.
                var message = error ?? string.Format("Relay {0} {1}", eventInfo.CameraNumber, open ? "opened" : "closed");
                OnMccEvent(this, new MccEventArgs(message, eventInfo, error == null ? Severity.Information : Severity.Error));
            }
            return error;
        }
    }
}
