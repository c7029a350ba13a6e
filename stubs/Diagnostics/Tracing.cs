// Stand-in for the missing TelriRo library: trace routing values, the trace listener delegate and
// LogQueue, a thread-safe line buffer that a UI timer flushes into a list box.
using System;
using System.Collections.Generic;

namespace TelriRo.Diagnostics.Tracing
{
    // Kind of a trace line: ordinary trace output, application log output, or an error.
    public enum TraceRouting
    {
        Trace,
        Log,
        Error
    }

    public delegate void Trace2Listener(TraceRouting traceRouting, string text);

    // Any thread may call WriteLine; the lines wait in a pending buffer until Flush moves them into
    // the log (trimmed to MaximumLines). LogLines, LinesDequeued and LogText change only in Flush
    // and ClearLog, so a reader that locks the queue sees them consistent with each other.
    // LogLines[0] is always an empty line, so that LogLines[i] is item i - 1 of a list box that shows
    // the log and keeps one empty item at its end: the new lines are LogLines[box.Items.Count..].
    public class LogQueue
    {
        private readonly List<string> m_lines = new List<string>();
        private readonly List<string> m_pending = new List<string>();
        private string[] m_logLines = new string[] { "" };
        private int m_maximumLines = 1000;
        private bool m_timeStamps;
        private int m_linesDequeued;
        private int m_droppedPending;

        // Lines kept in the log (default 1000); 0 or less keeps every line.
        public int MaximumLines
        {
            get { return m_maximumLines; }
            set { lock (this) { m_maximumLines = value; } }
        }

        // Prefix each written line with the time it was written (default false).
        public bool TimeStamps
        {
            get { return m_timeStamps; }
            set { m_timeStamps = value; }
        }

        // Lines removed from the front of the log by Flush since the reader last lowered this count;
        // the reader removes that many lines from the top of its display and sets it back.
        public int LinesDequeued
        {
            get { lock (this) { return m_linesDequeued; } }
            set { lock (this) { m_linesDequeued = value; } }
        }

        // True when lines were written since the last Flush.
        public bool LogChanged
        {
            get { lock (this) { return m_pending.Count > 0 || m_droppedPending > 0; } }
        }

        // The flushed log: an empty line followed by the kept lines, oldest first.
        public string[] LogLines
        {
            get { lock (this) { return m_logLines; } }
        }

        // Every kept line, including lines not flushed yet, one per line.
        public string LogText
        {
            get
            {
                lock (this)
                {
                    List<string> lines = new List<string>(m_lines);
                    lines.AddRange(m_pending);
                    int start = m_maximumLines > 0 ? Math.Max(0, lines.Count - m_maximumLines) : 0;
                    return string.Join(Environment.NewLine, lines.ToArray(), start, lines.Count - start);
                }
            }
        }

        // Queues the text; text with line breaks becomes several lines.
        public void WriteLine(TraceRouting traceRouting, string text)
        {
            string prefix = m_timeStamps ? DateTime.Now.ToString("HH:mm:ss") + "  " : "";
            string[] parts = (text ?? "").Replace("\r\n", "\n").Split('\n', '\r');
            lock (this)
            {
                foreach (string part in parts)
                {
                    m_pending.Add(prefix + part);
                }
                // Lines that can no longer fit are dropped now, so an unflushed queue stays bounded.
                if (m_maximumLines > 0 && m_pending.Count > m_maximumLines)
                {
                    int excess = m_pending.Count - m_maximumLines;
                    m_pending.RemoveRange(0, excess);
                    m_droppedPending += excess;
                }
            }
        }

        // Moves the pending lines into the log, trims it to MaximumLines and adds the number of
        // removed lines (shown or not) to LinesDequeued.
        public void Flush()
        {
            lock (this)
            {
                m_lines.AddRange(m_pending);
                m_pending.Clear();
                int removed = m_droppedPending;
                m_droppedPending = 0;
                if (m_maximumLines > 0 && m_lines.Count > m_maximumLines)
                {
                    int excess = m_lines.Count - m_maximumLines;
                    m_lines.RemoveRange(0, excess);
                    removed += excess;
                }
                m_linesDequeued += removed;
                string[] logLines = new string[m_lines.Count + 1];
                logLines[0] = "";
                m_lines.CopyTo(logLines, 1);
                m_logLines = logLines;
            }
        }

        // Empties the log and the pending lines and resets LinesDequeued.
        public void ClearLog()
        {
            lock (this)
            {
                m_lines.Clear();
                m_pending.Clear();
                m_droppedPending = 0;
                m_linesDequeued = 0;
                m_logLines = new string[] { "" };
            }
        }
    }
}
