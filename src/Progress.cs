using System;

namespace MFiles
{
    /// <summary>
    /// Figures of one task, sent or received, counted in bytes from the moment the task began.
    /// </summary>
    class Progress
    {
        public string title = "";
        public long filesCount;
        private readonly DateTime beginTime = DateTime.Now;
        private readonly long totalUnitCount;
        private long completedUnitCount;

        public Progress(long filesCount, long totalUnitCount)
        {
            this.filesCount = filesCount;
            this.totalUnitCount = totalUnitCount;
        }

        public void Completed(string title, long units)
        {
            this.title = title;
            completedUnitCount += units;
        }

        /// <summary>
        /// Milliseconds since the task began.
        /// </summary>
        public long GetDuration()
        {
            return (long)(DateTime.Now - beginTime).TotalMilliseconds;
        }

        /// <summary>
        /// 0..1; a task with nothing to move is complete.
        /// </summary>
        public double FractionCompleted()
        {
            if (totalUnitCount <= 0)
            {
                return 1.0;
            }
            return Math.Min(1.0, (double)completedUnitCount / totalUnitCount);
        }

        /// <summary>
        /// Bytes per second.
        /// </summary>
        public UInt64 Speed()
        {
            long duration = GetDuration();
            if (duration <= 0)
            {
                return 0;
            }
            return (UInt64)(completedUnitCount * 1000 / duration);
        }

        public UInt64 TotalUnitCount()
        {
            return (UInt64)totalUnitCount;
        }

        public UInt64 CompletedUnitCount()
        {
            return (UInt64)completedUnitCount;
        }

        public UInt64 RemainSeconds()
        {
            long remain = Math.Max(0, totalUnitCount - completedUnitCount);
            return (UInt64)remain / Math.Max(Speed(), 1);
        }
    }
}
