/*
 * Keeps a back and forward history of shown reports, each list capped at ten entries, with the
 * oldest entry dropped when full. Record stores a newly shown report, pushing the previous one
 * onto the back list and clearing the forward list. Back and Next move the current item across to
 * the other list and set a flag, so the Record that follows replaces current without touching
 * either list. BackBy, NextTo and the Update methods turn a command's offset from
 * MainCommands.Back or MainCommands.Next into a list index.
 */
using System;
using System.Collections.Generic;

using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ContentPane
{
    class ContentHistory
    {
        private const int MaxHistory = 10;

        private List<HistoryItem> back;
        private List<HistoryItem> next;
        private HistoryItem current;

        /// <summary>
        /// Stays true except between a Back or Next and the following Record, which then skips the
        /// push and the clear.
        /// </summary>
        private bool clearNext;

        public ContentHistory()
        {
            back = new List<HistoryItem>();
            next = new List<HistoryItem>();
            clearNext = true;
        }

        public bool CanBack
        {
            get { return back.Count > 0;  }
        }

        public bool CanNext
        {
            get { return next.Count > 0; }
        }

        public void Record(IReportBase report)
        {
            if (clearNext)
            {
                PushBack();
                next.Clear();
            }
            else
                clearNext = true;

            current = new HistoryItem(report);
        }

        /// <summary>
        /// Needs CanBack; with an empty back list the index is -1 and the access throws.
        /// </summary>
        public IReportBase Back()
        {
            PushNext();
            current = back[back.Count - 1];
            back.RemoveAt(back.Count - 1);

            clearNext = false;

            return current.Report;
        }

        public IReportBase BackBy(MainCommands command)
        {
            // Example: back.Count 4 and a command eight past Back give 4 - (10 - 8) = 2 steps, so
            // two Back calls leave back[2] current, the entry UpdateBackCommand names for that
            // command.
            int steps = back.Count - (MaxHistory - (command - MainCommands.Back));

            IReportBase result = null;
            for (; steps != 0; steps--)
                result = Back();

            return result;
        }

        public IReportBase Next()
        {
            PushBack();
            current = next[next.Count - 1];
            next.RemoveAt(next.Count - 1);

            clearNext = false;

            return current.Report;
        }

        public IReportBase NextTo(MainCommands command)
        {
            int steps = next.Count - (MaxHistory - (command - MainCommands.Next));

            IReportBase result = null;
            for (; steps != 0; steps--)
                result = Next();

            return result;
        }

        public bool UpdateBackCommand(MainCommands command, out string name)
        {
            // Offset k picks back[10 - k]; Back itself gives index 10, never below Count, so it
            // returns false.
            int index = MaxHistory - (command - MainCommands.Back);
            name = index < back.Count ? back[index].Report.LocalizedName : null;
            return index < back.Count;
        }

        public bool UpdateNextCommand(MainCommands command, out string name)
        {
            int index = MaxHistory - (command - MainCommands.Next);
            name = index < next.Count ? next[index].Report.LocalizedName : null;
            return index < next.Count;
        }

        private void PushNext()
        {
            if (current == null)
                return;

            if (next.Count < MaxHistory)
                next.Add(current);
            else
            {
                for (int i = 0; i < next.Count - 1; i++)
                    next[i] = next[i + 1];
                next[MaxHistory - 1] = current;
            }
        }

        private void PushBack()
        {
            if (current == null)
                return;

            if (back.Count < MaxHistory)
                back.Add(current);
            else
            {
                // When full, each entry moves down one, dropping back[0], the oldest, and current
                // goes into the last slot.
                for (int i = 0; i < back.Count - 1; i++)
                    back[i] = back[i + 1];
                back[MaxHistory - 1] = current;
            }
        }

        private class HistoryItem
        {
            public IReportBase Report;

            public HistoryItem(IReportBase report)
            {
                Report = report;
            }
        }
    }


}
