/*
 * Implements a Windows Forms strip chart that keeps up to eight series in circular per-plot
 * buffers and draws a fixed-width window of the newest samples. Each Value assignment writes
 * samples at m_startIndex, and in date-time mode pads skipped time slots with the previous value.
 * UpdateDisplayBuffer then advances the m_displayFrom..m_displayTo window and copies it into
 * m_displayBuffer, which the drawing and auto-scaling overrides read. Clicking the X axis enters
 * history mode: live data is copied oldest-first into m_historyBuffer, a scroll bar appears, and
 * ShowHistory fills m_displayBuffer from the thumb position. Leaving history mode rebuilds the
 * window from the live buffer, which kept receiving samples in the meantime.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Dratalin.HMI {
    
    /// <summary>
    /// StripChart displays a time- or data-history of a variable. 
    /// It has an X axis, a Y axis, and a caption.
    /// </summary>
    /// <remarks>
    ///     <para>StripChart can be used to plot several variables at once, by making
    ///     the Value just a multidimensional array. The plots are superimposed on top
    ///     of each other on the same set of axes.</para>
    ///     <para>By default, the XAxis is set to scroll leftwards one point at a
    ///     time.</para>
    ///     <para>The plot can be configured to automatically scale itself, or to keep
    ///     a pre-defined scale as set with the YAxis.MinValue and YAxis.MaxValue
    ///     properties.</para>
    /// </remarks>
    public  class StripChart:BaseGraph {
        #region Constructors
        /// <summary>
        /// Creates the scroll bar before its properties are set, seeds 101 display slots and a
        /// 1000-point buffer, and builds the eight plots before the closing BufferSize assignment,
        /// because that setter's AllocateBuffers resizes every plot and would throw a
        /// NullReferenceException on a null entry.
        /// </summary>
        public StripChart() {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
            //
            // set up the default axes
            //
            this.m_startTime = DateTime.MinValue;
            this.m_displayStartTime = DateTime.MinValue;
            this.m_dataStartTime = DateTime.MinValue;
            this.m_dateStartIndex = 0;
            this.m_xAxis = new ScrollableAxis(AxisPlacement.Bottom);
            this.m_yAxis = new Axis(AxisPlacement.Left);
            this.m_displaySize = 101;
            this.m_bufferSize = 1000;
            this.m_secondaryBufferSize = this.m_bufferSize;
            this.m_stepSize = 1;
            // With the defaults the axis spans -101 to 0; Reset restores the same range.
            this.m_xAxis.MinValue = -this.m_displaySize;
            this.m_xAxis.MaxValue = 0;
            this.m_xAxis.ControlRef = this;
            this.m_yAxis.ControlRef = this; 
            this.m_bHistoryMode = false;
            this.m_pointsInBuffer = 0;
            this.m_startIndex = 0;
            this.m_endIndex = 0;
            this.m_sampleCount = 0;
            this.m_displayFrom = 0;
            this.m_displayTo = 0;
            this.m_liveBuffer = new Plot[8];
            this.m_displayBuffer = null;
            this.m_liveLeadingPointCounter = 0;
            this.m_pointCounterSave = 0;
            this.m_bShowMode = false;
            this.ScrollBar.Enabled = false;
            this.ScrollBar.Visible = false;
            this.ScrollBar.Minimum = 0;
            // Maximum one above Minimum keeps the hidden bar in a valid state, and with
            // LargeChange 1 the thumb can reach Maximum, which history mode treats as the newest
            // window.
            this.ScrollBar.Maximum = this.ScrollBar.Minimum + 1;
            this.ScrollBar.SmallChange = 1;
            this.ScrollBar.LargeChange = 1;
            this.m_scrollBarPosition = this.ScrollBar.Value;
            // Caps how far m_scrollBarMax may grow in live mode: 1000 - 101 = 899 with the
            // defaults, the last column at which a full window can start.
            this.m_scrollBarUpperLimit = this.m_bufferSize - this.m_displaySize;
            this.m_bRecycle = false;
            //
            // set up plots
            //
            for (int i = 0; i < 8; i++) {
                this.m_liveBuffer[i] = new Plot();
                // Each plot takes the colour at its own index in the BaseGraph default colour
                // table.
                this.m_liveBuffer[i].Color = BaseGraph.c_DefaultColors[i];
            }
            // Runs the BufferSize setter with the current value, which resets the indices and
            // allocates the plot and history buffers, so it has to come after the plots exist.
            this.BufferSize = this.m_bufferSize;
        }
        #endregion
        
        #region Dispose
        /// <summary>
        /// Disposes the components container only when called from Dispose rather than a finalizer,
        /// and always calls the BaseGraph implementation afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            //
            // remember to call the base class' dispose method
            //
            base.Dispose(disposing);
        }
        #endregion
       
         
        #region Designer initialization methods
        /// <summary>
        /// The scroll bar is placed by hand along the bottom 20 pixels, and OnResize keeps it
        /// there. ValueChanged, not Scroll, is wired to ScrollBar_Scroll, so programmatic Value
        /// changes also refill the history view.
        /// </summary>
        private void InitializeComponent() {
            //
            // set up the scroll bar
            //
            this.ScrollBar = new System.Windows.Forms.HScrollBar();
            this.ScrollBar.Location = new System.Drawing.Point(
                0, this.Height-20);
            this.ScrollBar.Size = new System.Drawing.Size(this.Width,20);
            this.ScrollBar.ValueChanged+=new System.EventHandler(this.ScrollBar_Scroll);
            this.Controls.Add(this.ScrollBar);
        }
      #endregion
      
      
        #region Properties that control behaviour of the control
        /// <summary>
        /// Applies a change already stored in m_bHistoryMode. Entering copies the live data and
        /// shows the window at the scroll bar's end, and leaving rebuilds the live window. Refresh
        /// then repaints the whole control, including the caption's mode text.
        /// </summary>
        protected void SetHistoryMode() {
            if (this.m_bHistoryMode == true) {
                this.TransitionFromLiveModeToHistoryMode();
                this.ShowHistory();
            }
            else {
                this.TransitionFromHistoryModeToLiveMode();
            }
            this.Refresh();
        }

        /// <summary>
        /// Invalidates only the regions that change in live mode. In history mode it does nothing,
        /// so incoming samples leave the frozen view alone; ShowHistory repaints that view itself.
        /// </summary>
        protected override void RunBlock() {
            if (this.m_bHistoryMode == false) {
                Rectangle area = Rectangle.Union(
                    this.m_plotRectangle,
                    this.m_xAxisRectangle
                    );
                // The Y axis area joins the invalid region only when auto-scaling may have moved
                // its limits or the axis asked for a redraw. That redraw flag is cleared here, so
                // the axis is repainted once per request.
                if ((this.m_autoScale != AutoScale.None) || (this.m_yAxis.m_bRedraw)) {
                    this.m_yAxis.m_bRedraw = false;
                    Rectangle yRect = this.m_yAxisRectangle;
                    // The Y axis area is widened by 10 pixels above and below before it joins the
                    // invalid region.
                    yRect.Inflate(0, 10);
                    area = Rectangle.Union(area, yRect);
                }
                this.Invalidate(area);
            }
        }

        /// <summary>
        /// Keeps the scroll bar 20 pixels high at full width along the bottom edge. Any exception
        /// while repositioning is ignored, and the base resize handling still runs.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            try {
                this.ScrollBar.Location = new System.Drawing.Point(
                    0, this.Height-20);
                this.ScrollBar.Size = new System.Drawing.Size(this.Width,20);
            }
            catch {
            }
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            // A left click toggles history mode only when BufferSize exceeds DisplaySize, and only
            // inside the X axis area; the 1x1 rectangle test amounts to a point test.
            if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (this.BufferSize > this.DisplaySize)) {
                int x = e.X;
                int y = e.Y;
                Rectangle r = new Rectangle(x, y, 1, 1);
                if (this.XRectangle.Contains(r)) {
                    if (this.m_bHistoryMode) {
                        this.HistoryMode = false;
                    }
                    else {
                        this.HistoryMode = true;
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
        }
        
        /// <summary>
        /// Inputs the current value of the variable to plot, without the caller
        /// having to know anything about the length of the history buffer.
        /// </summary>
        /// <value>Can be a scalar or array, and should be always left unbox'ed
        /// if only a single plot is being graphed (for speed, no sense unboxing
        /// it and then having a C#-placed cast function re-box it for the
        /// assignment.</value>
        /// <remarks>If the function is used to plot several variables (e.g. a 
        /// 2xN or 3xN array), each row is written into its own plot buffer.
        /// A scalar is written into the first plot.
        /// It automatically wraps to the first point if it's run out of buffer.</remarks>
        public object Value {
            // Returns the plot array rather than the last assigned value, so reading Value gives
            // the live buffers.
            get { return (this.m_liveBuffer); }
            // A scalar or 1D array feeds plot 0. A 2D array of P rows feeds plots 0 to P-1, each
            // column being one sample. In date-time mode a single sample per plot lands in the
            // slot for the elapsed time rather than the next slot. Errors are stored in
            // m_exceptionNotification instead of being thrown, and its Flag gates the counting and
            // the display update.
            set {
                //
                // apply the properies of the incoming array
                // if the array is jagged the plot will be garbled
                //
                //
                // first transform the Value array into a standard form
                //
                //    |--------------- N samples from x0 ----------------------------|
                // +--+----------------------------------------------------------------+
                // |  +               +                    +                    +      |  plot 1
                // |  +               +                    +                    +      |  plot 2
                // |  +               +                    +                    +      |  plot 3
                // |  +               +                    +                    +      |  plot 4
                // +--+----------------------------------------------------------------+

                this.m_exceptionNotification.Clear();
                int plotCount = this.m_plotCount;
                // Set by the date-time paths, where m_startIndex may reach m_bufferSize and is
                // wrapped at the start of the next call instead of at the end of this one, so
                // m_dateStartIndex keeps the unwrapped value.
                bool dateTimeShortOverride = false;
                // A null value changes nothing: no samples are written, no index moves and nothing
                // is repainted.
                if (value != null) {
                    Type t = value.GetType();
                    if (t.IsArray == true) {
                        //
                        // this is an array
                        //
                        System.Array inArray = value as System.Array;
                        int rank = inArray.Rank; // number of dimensions
                        int nSamples = 0;
                        if (this.m_exceptionNotification.Flag == false) {
                            int i, j, k;
                            // Only plot 0 is written and plots 1 to 7 keep their data. m_plotCount
                            // becomes the rank, 1, so only plot 0 is drawn and scaled.
                            if (rank == 1) {
                                //
                                // the input array is 1D, so fill in the leftmost top plot
                                // and leave the rest at their previous values
                                //
                                int plot = 0;
                                nSamples = inArray.Length;
                                this.m_plotCount = rank;
                                // A batch longer than the buffer is rejected whole rather than
                                // truncated. Exactly m_bufferSize samples is allowed and
                                // overwrites every slot once.
                                if (nSamples > this.m_bufferSize) {
                                    this.m_exceptionNotification.Exception = new ArgumentException(
                                        "Number of data points exceeds the history buffer size","Value");
                                }
                                else {
                                    j = 0;
                                    k = this.m_startIndex;
                                    // Example with a 1000-slot buffer: m_startIndex 998 and three
                                    // samples write slots 998, 999 and 0.
                                    while (j < nSamples) {
                                        //
                                        // j is the index into the input array
                                        // k is the index into the plot buffer
                                        // wrap over the end of the buffer, and move
                                        // it back to the start
                                        //
                                        if (k >= this.m_bufferSize) {
                                            k = 0;
                                        }
                                        // Each element goes through Convert.ChangeType to double.
                                        // On the first failure the loop stops with the earlier
                                        // samples already written, and the error is recorded.
                                        try {
                                            this.m_liveBuffer[plot][k] = (double)Convert.ChangeType(
                                                inArray.GetValue(j),TypeCode.Double);
                                        }
                                        catch (Exception e) {
                                            this.m_exceptionNotification.Exception = e;
                                            break;
                                        }
                                        //
                                        // increment the input array index and the buffer index
                                        //
                                        j++;
                                        k++;
                                    }
                                }
                            }
                            else if (rank == 2) {
                                //
                                // the input array is 2D, so fill and overwrite existing
                                // entries
                                //
                                this.m_plotCount = inArray.GetLength(0);
                                // Samples per plot is the column count: a 3x50 array gives 150 / 3
                                // = 50.
                                nSamples = inArray.Length / this.m_plotCount;
                                // Eight matches the fixed length of m_liveBuffer; more rows are
                                // rejected before any write.
                                if (this.m_plotCount > 8) {
                                    this.m_exceptionNotification.Exception = new ArgumentException(
                                        "The maximum number of plots have been exceeded","Value");
                                }
                                else if (nSamples > this.m_bufferSize) {
                                    this.m_exceptionNotification.Exception = new ArgumentException(
                                        "The number of data points exceeds the BufferSize value",
                                        "Value");
                                }
                                else if (this.m_DateTimeMode == false || nSamples > 1) {
                                    // Every row starts at the same m_startIndex, so the plots stay
                                    // aligned slot for slot. A conversion failure ends only the
                                    // current row, and the next row is still written.
                                    for (i = 0; i < this.m_plotCount; i++) {
                                        j = 0;
                                        k = this.m_startIndex;
                                        while (j < nSamples) {
                                            //
                                            // j is the index into the input array
                                            // k is the index into the plot buffer
                                            // wrap over the end of the buffer, and move
                                            // it back to the start
                                            //
                                            if (k >= this.m_bufferSize) {
                                                k = 0;
                                            }
                                            try {
                                                this.m_liveBuffer[i][k] =
                                                    (double)Convert.ChangeType(inArray.GetValue(i, j),
                                                    TypeCode.Double);
                                            }
                                            catch (Exception e) {
                                                this.m_exceptionNotification.Exception = e;
                                                break;
                                            }
                                            //
                                            // increment the input array index and the buffer index
                                            //
                                            j++;
                                            k++;
                                        }
                                    }
                                }
                                else {
                                    // Plotting a 2 element data array over a timeline
                                    dateTimeShortOverride = true;
                                    // Date-time path for one value per plot: the slot comes from
                                    // the milliseconds elapsed since m_startTicks times
                                    // m_stepSize, which acts as slots per second, not from
                                    // counting calls.
                                    k = this.m_startIndex;
                                    int end = 0;
                                    if (this.m_startTime != DateTime.MinValue) {
                                        long ticks = System.Environment.TickCount;
                                        long previousSegment = ticks - this.m_previousTicks;
                                        this.m_previousTicks = ticks;
                                        if (previousSegment < 0) {
                                            //
                                            // TickCount rolls over every 24.9 days, this
                                            // just compensates for that
                                            //
                                            ticks = System.Environment.TickCount;
                                            previousSegment = ticks - this.m_previousTicks;
                                        }
                                        // Elapsed milliseconds since the current time origin;
                                        // m_startTicks is restarted whenever the slot number
                                        // reaches the buffer length.
                                        long deltaTicks = ticks - this.m_startTicks;
                                        //
                                        // calculate # seconds in deltaTicks
                                        //
                                        double delta = ((double)deltaTicks) / 1000;
                                        //
                                        // take window # seconds * delta time = n buffer elements
                                        //
                                        end = (int)(delta * this.m_stepSize);
                                        // Example: m_stepSize 2 (StepSize 0.5 s) and 3.7 s elapsed
                                        // give end = 7. If slot 7 is already filled and k is 8,
                                        // the sample is dropped and the setter returns before any
                                        // index or display update.
                                        if (end < k) {
                                            //
                                            // still within the same time slot, do nothing
                                            //
                                            return;
                                        }
                                    }
                                    else {
                                        // First date-time sample: fixes the time origin for slot
                                        // numbering and for the X axis labels. end stays 0, so
                                        // exactly one slot is written.
                                        this.m_startTime = DateTime.Now;
                                        this.m_startTicks = System.Environment.TickCount;
                                        this.m_displayStartTime = this.m_startTime;
                                        this.m_dataStartTime = this.m_startTime;
                                    }
                                    //
                                    // iterator
                                    //
                                    if (k >= this.m_bufferSize) {
                                        k = 0;
                                    }
                                    //
                                    // wrap
                                    //
                                    if (this.m_startIndex >= this.m_bufferSize) {
                                        //
                                        // internal counter within dateStartIndex zone for interpolation housekeeping
                                        //
                                        this.m_startIndex -= this.m_bufferSize;
                                    }
                                    // Once the slot number reaches the buffer length, the time
                                    // origin restarts at now. The displayed start time is set one
                                    // full buffer earlier: 1000 slots at 2 per second puts it 500
                                    // s back.
                                    if (end >= this.m_bufferSize) {
                                        //
                                        // recalc the display time range
                                        //
                                        this.m_startTime = DateTime.Now;
                                        this.m_startTicks = System.Environment.TickCount;
                                        this.m_displayStartTime = this.m_startTime.AddSeconds(
                                            -((double)this.m_bufferSize / this.m_stepSize));
                                    }

                                    int iEnd = k;
                                    // Slots to fill, including the new sample. With m_startIndex 7
                                    // and end 10 this is 4, so slots 7 to 9 repeat the previous
                                    // value and slot 10 gets the new one.
                                    int nSamplesOverload = Math.Min(end - this.m_startIndex + 1, this.m_bufferSize);
                                    if (end >= this.m_bufferSize) {
                                        // After a wrap, m_startIndex was reduced by m_bufferSize
                                        // but m_dateStartIndex kept the old value. With
                                        // m_dateStartIndex 1000 and end 1002 this gives 3 instead
                                        // of a count clamped to 1000.
                                        nSamplesOverload = Math.Min(end - this.m_dateStartIndex + 1, this.m_bufferSize);
                                    }
                                    this.m_dateStartIndex = this.m_startIndex;
                                    // Gap filling: each plot's previous slot, or the last slot
                                    // when k is 0, is repeated so the trace stays flat across time
                                    // slots that received no sample.
                                    if (end > k) {
                                        //
                                        // we need to interpolate the points
                                        //
                                        double[] prevValue = new double[this.m_plotCount];
                                        if (k != 0) {
                                            for (i = 0; i < this.m_plotCount; i++) {
                                                prevValue[i] = this.m_liveBuffer[i][k - 1];
                                            }
                                        }
                                        else {
                                            for (i = 0; i < this.m_plotCount; i++) {
                                                prevValue[i] = this.m_liveBuffer[i][this.m_bufferSize - 1];
                                            }
                                        }
                                        try {
                                            // Every plot restarts at the same slot; iEnd finishes
                                            // on the slot just after the padding, which is where
                                            // the new sample goes.
                                            k = iEnd;
                                            for (i = 0; i < this.m_plotCount; i++) {
                                                iEnd = k;
                                                for (j = 0; j < nSamplesOverload - 1; j++) {
                                                    this.m_liveBuffer[i][iEnd] = prevValue[i];
                                                    iEnd++;
                                                    if (iEnd >= this.m_bufferSize) iEnd = 0;
                                                }
                                            }
                                        }
                                        catch (Exception e) {
                                            this.m_exceptionNotification.Exception = e;
                                        }
                                    }
                                    // The new sample is column 0 of each row. A failure here
                                    // leaves the padding in place but records the error, which
                                    // skips the counting and the display update.
                                    try {
                                        for (i = 0; i < this.m_plotCount; i++) {
                                            this.m_liveBuffer[i][iEnd] =
                                                (double)Convert.ChangeType(inArray.GetValue(i, 0),
                                                TypeCode.Double);
                                        }
                                    }
                                    catch (Exception e) {
                                        this.m_exceptionNotification.Exception = e;
                                    }
                                    //
                                    // end index assignment
                                    //
                                    end = iEnd;
                                    // m_sampleCount becomes the number of slots written, padding
                                    // included, so m_startIndex advances past all of them at the
                                    // end of the setter.
                                    if (this.m_exceptionNotification.Flag == false) {
                                        this.m_sampleCount = nSamplesOverload;
                                        this.m_endIndex = end;
                                        if (this.m_endIndex >= this.m_bufferSize) {
                                            this.m_endIndex = this.m_bufferSize - this.m_startIndex;
                                        }
                                    }
                                }
                            }
                            else {
                                this.m_exceptionNotification.Exception = new ArgumentException("Invalid array dimension", "Value");
                            }
                        }

                        // In date-time mode with one sample per plot this block is skipped.
                        // Otherwise a successful write fixes the time origin on first use and
                        // counts the batch.
                        if (this.m_DateTimeMode == false || nSamples > 1) {
                            if (this.m_exceptionNotification.Flag == false) {
                                if (this.m_startTime == DateTime.MinValue) {
                                    this.m_startTime = DateTime.Now;
                                    this.m_startTicks = System.Environment.TickCount;
                                    this.m_displayStartTime = this.m_startTime;
                                    this.m_dataStartTime = this.m_startTime;
                                }
                                this.m_sampleCount = nSamples;
                                this.m_endIndex = this.m_startIndex + this.m_sampleCount;
                                // Example of the clamp: a 1000-slot buffer, m_startIndex 999 and
                                // one sample give 1000, which is stored as 1000 - 999 = 1.
                                if (this.m_endIndex >= this.m_bufferSize) {
                                    this.m_endIndex = this.m_bufferSize - this.m_startIndex;
                                }
                            }
                        }
                    }
                    else {
                        //
                        // t is a scalar
                        // make it look like a 1 x N data array
                        //
                        this.m_plotCount = 1;
                        //
                        // k is the index into the plot buffer
                        // wrap over the end of the buffer, and move it back to the start
                        //
                        int iEnd = this.m_startIndex;
                        // In date-time mode the unwrapped m_startIndex is kept here and wrapped
                        // further down, after the slot number has been computed.
                        if (this.m_DateTimeMode == false && iEnd >= this.m_bufferSize) {
                            iEnd = 0;
                        }
                        // Same slot-and-padding logic as the 2D date-time path, applied to plot 0
                        // only.
                        if (this.m_DateTimeMode == true) {
                            //
                            // date-time mode
                            // is automatically RollLeft locked so treat
                            // data input differently
                            //
                            dateTimeShortOverride = true;
                            int end = 0;
                            if (this.m_startTime != DateTime.MinValue) {
                                long ticks = System.Environment.TickCount;
                                long previousSegment = ticks - this.m_previousTicks;
                                this.m_previousTicks = ticks;
                                if (previousSegment < 0) {
                                    //
                                    // TickCount rolls over every 24.9 days, this
                                    // just compensates for that
                                    //
                                    ticks = System.Environment.TickCount;
                                    previousSegment = ticks - this.m_previousTicks;
                                }
                                long deltaTicks = ticks - this.m_startTicks;
                                //
                                // calculate # seconds in deltaTicks
                                //
                                double delta = ((double)deltaTicks) / 1000;
                                //
                                // take window # seconds * delta time = n buffer elements
                                //
                                end = (int)(delta * this.m_stepSize);
                                // Same early exit: a sample arriving inside an already-filled slot
                                // is discarded without a repaint.
                                if (end < iEnd) {
                                    //
                                    // still within the same time slot, do nothing
                                    //
                                    return;
                                }
                            }
                            else {
                                this.m_startTime = DateTime.Now;
                                this.m_startTicks = System.Environment.TickCount;
                                this.m_displayStartTime = this.m_startTime;
                                this.m_dataStartTime = this.m_startTime;
                            }
                            //
                            // iterator
                            //
                            if (iEnd >= this.m_bufferSize) {
                                iEnd = 0;
                            }
                            //
                            // wrap
                            //
                            if (this.m_startIndex >= this.m_bufferSize) {
                                this.m_startIndex -= this.m_bufferSize;
                            }
                            //
                            // internal counter within dateStartIndex zone for interpolation housekeeping
                            //
                            if (end >= this.m_bufferSize) {
                                //
                                // recalc the display time range
                                //
                                this.m_startTime = DateTime.Now;
                                this.m_startTicks = System.Environment.TickCount;
                                this.m_displayStartTime = this.m_startTime.AddSeconds(
                                    -((double)this.m_bufferSize / this.m_stepSize));
                            }

                            int iStart = iEnd;
                            int nSamplesOverload = Math.Min(end - this.m_startIndex + 1, this.m_bufferSize);
                            if (end >= this.m_bufferSize) {
                                nSamplesOverload = Math.Min(end - this.m_dateStartIndex + 1, this.m_bufferSize);
                            }
                            this.m_dateStartIndex = this.m_startIndex;
                            // Pads the skipped slots of plot 0 with the value just before iEnd,
                            // taken from the last slot when iEnd is 0.
                            if (end > iEnd) {
                                //
                                // we need to interpolate the points
                                //
                                double dSave = 0;
                                try {
                                    if (iEnd != 0) {
                                        dSave = this.m_liveBuffer[0][iEnd - 1];
                                    }
                                    else {
                                        dSave = this.m_liveBuffer[0][this.m_bufferSize - 1];
                                    }
                                }
                                catch {}
                                try {
                                    for (int j = 0; j < nSamplesOverload - 1; j++) {
                                        this.m_liveBuffer[0][iStart] = dSave;
                                        iStart++;
                                        if (iStart >= this.m_bufferSize) iStart = 0;
                                    }
                                }
                                catch (Exception e) {
                                    this.m_exceptionNotification.Exception = e;
                                }
                            }
                            try {
                                this.m_liveBuffer[0][iStart] = (double)Convert.ChangeType(
                                    value, TypeCode.Double);
                            }
                            catch (Exception e) {
                                this.m_exceptionNotification.Exception = e;
                            }
                            //
                            // end index assignment
                            //
                            end = iStart;
                            if (this.m_exceptionNotification.Flag == false) {
                                this.m_sampleCount = nSamplesOverload;
                                this.m_endIndex = end;
                                if (this.m_endIndex >= this.m_bufferSize) {
                                    this.m_endIndex = this.m_bufferSize - this.m_startIndex;
                                }
                            }
                        }
                        else {
                            //
                            // plain strip-chart mode
                            //
                            try {
                                // Plain mode writes exactly one slot; on success m_sampleCount is
                                // 1, so m_startIndex advances by one.
                                this.m_liveBuffer[0][iEnd] = (double)Convert.ChangeType(
                                    value, TypeCode.Double);
                            }
                            catch (Exception e) {
                                this.m_exceptionNotification.Exception = e;
                            }
                            if (this.m_exceptionNotification.Flag == false) {
                                this.m_sampleCount = 1;
                                this.m_endIndex = this.m_startIndex + this.m_sampleCount;
                                if (this.m_endIndex >= this.m_bufferSize) {
                                    this.m_endIndex = this.m_bufferSize - this.m_startIndex;
                                }
                            }
                        }
                    }
                    //
                    // Notify
                    //
                    if (this.m_exceptionNotification.Flag == false) {
                        // Moves the display window and rebuilds m_displayBuffer only when no error
                        // was recorded.
                        this.UpdateDisplayBuffer();
                        this.RunBlock();
                    }
                    else {
                        // A failed assignment counts no samples and keeps the plot count that the
                        // display buffer was built with.
                        this.m_plotCount = plotCount;
                        this.m_sampleCount = 0;
                    }
                    //
                    // recalculate indices
                    //
                    this.m_startIndex += this.m_sampleCount;
                    // m_dateStartIndex keeps the unwrapped start index for the next date-time
                    // call.
                    this.m_dateStartIndex = this.m_startIndex;
                    // Outside date-time mode the index wraps at once: 998 plus 5 samples in a
                    // 1000-slot buffer gives 3.
                    if ((dateTimeShortOverride == false) && (this.m_startIndex >= this.m_bufferSize)) {
                        this.m_startIndex -= this.m_bufferSize;
                    }
                }
            }
        }

        /// <summary>
        /// When true, DrawCaption appends (History) or (Live) to the caption.
        /// </summary>
        internal bool ShowMode {
            // used to turn on the display of the mode
            get { return (this.m_bShowMode); }
            set { this.m_bShowMode = value; }
        }

        /// <summary>
        /// Causes the control to enter/exit history mode. See main description
        /// for how to use it.
        /// </summary>
        /// <value>True or false.</value>
        public bool HistoryMode {
            get { return (this.m_bHistoryMode); }
            // Assigning the current value does nothing; only a real change runs the mode
            // transition.
            set {
                if (this.m_bHistoryMode != value) {
                    this.m_bHistoryMode = value;
                    this.SetHistoryMode();
                }
            }
        }

        /// <summary>
        /// Indicates the number of points to display at a time
        /// </summary>
        /// <value>Amount set in BufferSize</value>
        public int DisplaySize {
            // Reports one less than the internal slot count, so the default internal 101 reads as
            // 100.
            get { return (this.m_displaySize - 1); }
            // Stores value + 1, so assigning 100 gives 101 internal slots. A value above
            // m_bufferSize is clamped to m_bufferSize without the extra slot. The leading counters
            // are then shifted by the change, and the window is rebuilt for the current mode.
            set {
                int iSave = this.m_displaySize;
                if (value > this.m_bufferSize) {
                    //
                    // constrain
                    //
                    this.m_displaySize = this.m_bufferSize;
                }
                else {
                    this.m_displaySize = value + 1;  // for the live view
                    //
                    // modify so that live view count increases by 1 and we don't
                    // lose any data
                    //
                }
                this.m_scrollBarUpperLimit = this.m_bufferSize - this.m_displaySize;
                if (this.m_pointCounterSave != 0) {
                    // Shrinking the window moves its left edge right, so more points lie before
                    // it. Going from 101 to 51 slots adds 50 to each non-zero counter; growing
                    // subtracts, with a floor of 0.
                    this.m_pointCounterSave += (iSave - this.m_displaySize);
                    this.m_pointCounterSave = Math.Max(0, this.m_pointCounterSave);
                }
                if (this.m_liveLeadingPointCounter != 0) {
                    this.m_liveLeadingPointCounter += (iSave - this.m_displaySize);
                    this.m_liveLeadingPointCounter = Math.Max(0, this.m_liveLeadingPointCounter);
                }
                // In history mode the display buffer is reallocated for the new width and refilled
                // from the thumb position.
                if (this.m_bHistoryMode == true) {
                    this.UpdateScrollBarLimits();
                    this.ShowHistory();
                }
                else {
                    //
                    // update the display from pointer
                    //
                    if (this.m_pointsInBuffer > this.m_displaySize) {
                        // Live mode: the window keeps its right end at m_displayTo and reaches
                        // back by the new width, wrapping below zero. With m_displayTo 30, 101
                        // slots and a 1000-slot buffer it starts at 929.
                        this.m_displayFrom = this.m_displayTo - this.m_displaySize;
                        if (this.m_displayFrom < 0) {
                            this.m_displayFrom = this.m_displayFrom + this.m_bufferSize;
                        }
                    }
                    else {
                        this.m_displayFrom = 0;
                    }
                    // Although the mode does not change, this rebuilds m_displayBuffer from the
                    // live buffer for the new window and keeps the scroll bar hidden.
                    this.TransitionFromHistoryModeToLiveMode();
                }
                // Cleared so that the no-history path waits for the next wrap of m_displayTo
                // before it moves m_displayFrom again.
                this.m_bRecycle = false;
            }
        }

        /// <summary>
        /// Indicates the delta after which new points will be placed in the buffer
        /// </summary>
        public double StepSize {
            // The field holds the reciprocal: StepSize 0.5 stores 2, which the date-time code uses
            // as slots per second. Assigning 0 stores positive infinity, since double division
            // does not throw.
            get {return (1/this.m_stepSize);}
            set {this.m_stepSize = 1/value;}
        }

        /// <summary>
        /// Indicates how many points to make available
        /// </summary>
        /// <value>1000</value>
        public int BufferSize {
            get { return (this.m_bufferSize); }
            set {
                // The buffer is never smaller than the internal display count. A smaller value is
                // raised to it, which selects the no-history update path.
                if (value < this.m_displaySize) {
                    //
                    // DisplaySize = BufferSize
                    //
                    this.m_bufferSize = this.m_displaySize;
                }
                else {
                    this.m_bufferSize = value;
                }
                // Reset runs first: it leaves history mode and zeroes the window and write
                // indices, so they start from zero for the new size. AllocateBuffers then resizes
                // all eight plots and replaces the history buffer.
                this.Reset = true;
                this.AllocateBuffers();
                this.m_secondaryBufferSize = this.m_bufferSize;
                this.m_scrollBarUpperLimit = this.m_bufferSize - this.m_displaySize;
                this.m_bRecycle = false;
            }
        }

        /// <summary>
        /// Indicates whether or not to display date-time on x axis
        /// </summary>
        /// <value>False</value>
        public bool DateTimeMode {
            get { return (this.m_DateTimeMode); }
            set { this.m_DateTimeMode = value; }
        }

        /// <summary>
        /// Format of label x axis
        /// </summary>
        public DateLabelFormat DateTimeFormat {
            get { return (this.m_DateTimeFormat); }
            set {
                this.m_DateTimeFormat = value;
                // Maps the enum to the DateTime custom format strings that DrawXAxis uses, where h
                // is the 12-hour clock hour. Any other enum value leaves the previous format
                // string in place.
                switch (this.m_DateTimeFormat) {
                    case DateLabelFormat.Date_mmdd: {
                        this.m_strDateTimeFormat = "M/d";
                        break;
                    }
                    case DateLabelFormat.Time_HHMM: {
                        this.m_strDateTimeFormat = "h:mm";
                        break;
                    }
                    case DateLabelFormat.Time_HHMMSS: {
                        this.m_strDateTimeFormat = "h:mm:ss";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Y axis header
        /// </summary>
        public Axis YAxis {
            get {return (this.m_yAxis);}
            set {
                this.m_yAxis = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// X axis header
        /// </summary>
        public ScrollableAxis XAxis {
            get {return ((ScrollableAxis)this.m_xAxis);}
            set {
                this.m_xAxis = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Buffers and properties for each plot
        /// </summary>
        public Plot[] Plots {
            get {return (this.m_liveBuffer);}
            // The loop reads entries 0 to 7, so the new array needs at least eight elements. Null
            // entries are skipped, and the others are resized to the current buffer length.
            set {
                this.m_liveBuffer = value;
                for (int i = 0; i < 8; i++) {
                    if (this.m_liveBuffer[i] != null) {
                        if (this.m_liveBuffer[i].Size != this.m_bufferSize) {
                            this.m_liveBuffer[i].Size = this.m_bufferSize;
                        }
                    }
                }
                Refresh();
            }
        }

        /// <summary>
        /// Reset the graph
        /// </summary>
        /// <value>any value; e.g. set Reset=true</value>
        public object Reset {
            // Write-only: any assigned value, null included, resets the chart. It leaves history
            // mode and drops the display buffer, so DrawPlots and ShowHistory skip drawing. It
            // zeroes the window indices, the write index and the plot count, and clears the start
            // times so the next sample restarts the time origin. The sample values held in the
            // plots are not touched here.
            set {
                this.HistoryMode = false;
                this.m_displayBuffer = null;
                this.m_liveLeadingPointCounter = 0;
                this.m_historyLeadingPointCounter = 0;
                this.m_pointsInBuffer = 0;
                this.m_displayFrom = 0;
                this.m_displayTo = 0;
                this.m_startIndex = 0;
                // A plot count of zero makes DrawXAxis draw the default axis and ApplyAutoScaling
                // skip, until new data arrives.
                this.m_plotCount = 0;
                this.m_xAxis.MinValue = -this.m_displaySize;
                this.m_xAxis.MaxValue = 0;
                this.m_startTime = DateTime.MinValue;
                this.m_displayStartTime = DateTime.MinValue;
                this.Refresh();
            }
        }

        /// <summary>
        /// Freezes a chronological copy for scrolling. The copy starts at slot 0 while the buffer
        /// is still filling. Once the buffer is full it starts at m_displayTo, because that slot
        /// then holds the oldest sample, so history column 0 is the oldest point.
        /// </summary>
        protected void TransitionFromLiveModeToHistoryMode() {
            this.ScrollBar.Visible = true;
            this.ScrollBar.Enabled = true;
            this.ScrollBar.Maximum = this.m_scrollBarMax;
            // Setting Value may raise ValueChanged, which runs ShowHistory on the previous
            // contents here. SetHistoryMode calls ShowHistory again after the copy and the limit
            // update.
            this.ScrollBar.Value = this.ScrollBar.Maximum;
            // The live leading count is saved so that ShowHistory can derive the label offset for
            // any thumb position.
            this.m_pointCounterSave = this.m_liveLeadingPointCounter;
            //
            // in history mode, the control plots directly from the history
            // buffer, not the display buffer
            // store the current plot data in the history buffer
            //
            int iIndex;
            for (int j = 0; j < this.m_plotCount; j++) {
                if (this.m_pointsInBuffer < this.m_bufferSize) {
                    iIndex = 0;
                }
                else {
                    iIndex = this.m_displayTo;
                }
                for (int i = 0; i < this.m_pointsInBuffer; i++) {
                    if (iIndex >= this.m_bufferSize) iIndex = 0;
                    this.m_historyBuffer[j,i] = this.m_liveBuffer[j][iIndex];
                    iIndex++;
                }
            }
            //
            // calculate the scroll bar maximum
            //
            this.UpdateScrollBarLimits();
            // UpdateScrollBarLimits may have changed Maximum, so the thumb is moved to the new
            // end, showing the newest full window.
            this.ScrollBar.Value = this.ScrollBar.Maximum;
        }


        /// <summary>
        /// Rebuilds m_displayBuffer from the live window between m_displayFrom and m_displayTo.
        /// UpdateDisplayWithHistory kept that window moving during history mode, so the view jumps
        /// to the current data. With nothing buffered, the display buffer is left as it is.
        /// </summary>
        protected void TransitionFromHistoryModeToLiveMode() {
            this.ScrollBar.Visible = false;
            this.ScrollBar.Enabled = false;
            if (this.m_pointsInBuffer > 0) {
                //
                // restore the previous display buffer
                //
                // b0................b102          <- buffer
                //       |                |
                //       idxFrom          idxTo
                // nPoints = idxTo=idxFrom = number of samples to restore
                //
                int n;
                if (this.m_displayTo > this.m_displayFrom) {
                    n = this.m_displayTo - this.m_displayFrom;
                }
                else {
                    // Wrapped window: a 1000-slot buffer with m_displayFrom 950 and m_displayTo 51
                    // gives 1000 - 899 = 101 samples. Equal indices count as a full buffer.
                    n = this.m_bufferSize - (this.m_displayFrom - this.m_displayTo);
                }
                this.m_displayBuffer = new double[this.m_plotCount,n];
                for (int i = 0; i < this.m_plotCount; i++) {
                    int iIndex = this.m_displayFrom;
                    for (int j = 0; j < n; j++) {
                        this.m_displayBuffer[i,j] = this.m_liveBuffer[i][iIndex];
                        iIndex++;
                        if (iIndex >= this.m_bufferSize) {
                            iIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the caption above the plot
        /// </summary>
        /// <param name="g">graphics context</param>
        /// <remarks>It only updates PlotRectangle.</remarks>
        protected override void DrawCaption(Graphics g) {
            // Works on a copy of PlotRectangle, removes the scroll bar's height from the bottom
            // while the bar is shown, and writes the result back for the later drawing steps.
            Rectangle plotRectangle = this.PlotRectangle;
            if (this.ScrollBar.Visible == true) {
                plotRectangle.Height -= this.ScrollBar.Height;
            }
            if ((this.m_caption != String.Empty) ||
                (this.m_bShowMode == true)) {
                string caption = this.m_caption;
                if (this.m_bShowMode == true) {
                    if (this.m_bHistoryMode == true) {
                        caption += " (History)";
                    }
                    else {
                        caption += " (Live)";
                    }
                }
                SolidBrush sb = new SolidBrush(this.ForeColor);
                // The caption strip is one text line high, centred across the plot width, and the
                // plot area then starts below it.
                int iH = (int)GraphicsHelper.GetLabelSize(
                    g, caption, this.Font).Height;
                Rectangle capRect = new Rectangle(
                    plotRectangle.X, plotRectangle.Y,
                    plotRectangle.Width, iH);
                GraphicsHelper.DrawStringCenter(
                    g, sb, capRect, caption, this.Font);
                plotRectangle.Y += iH;
                plotRectangle.Height -= iH;
                sb.Dispose();
            }
            this.PlotRectangle = plotRectangle;
        }

        /// <summary>
        /// Draws the x axis
        /// </summary>
        /// <param name="g">graphics context</param>
        /// <remarks>Updates the PlotRectangle and XAxisRectangle properties.</remarks>
        protected override void DrawXAxis(Graphics g) {
            // The axis strip sits under the Y axis rectangle, as wide as the plot and twice the
            // label height. The label height is measured from the text of the first label.
            Rectangle plotRectangle = this.PlotRectangle;
            Rectangle yRectangle = this.YRectangle;
            ScrollableAxis xA = this.m_xAxis as ScrollableAxis;
            int iHeight = (int)GraphicsHelper.GetLabelSize(g,
                this.m_xAxis.Labels[0].ToString(),
                this.m_xAxis.LabelFont).Height;
            Rectangle xRect = new Rectangle(
                plotRectangle.X,
                yRectangle.Bottom,
                plotRectangle.Width,
                iHeight*2);
            // Before any data arrives, the axis draws its own labels with no computed positions.
            if (this.m_plotCount == 0) {
                this.m_xAxis.Draw(g, xRect);
                this.PlotRectangle = plotRectangle;
                this.m_xAxisRectangle = xRect;
                return;
            }
            //
            // update each position by resetting minor position to nxtmajor
            // each time, and regenerate labels
            //
            Hashtable htbl = new Hashtable();
            Hashtable htblMinorReturn = new Hashtable();

            // Scale factors, for example a 500-pixel strip, 101 slots and 4 major ticks: 5 pixels
            // per sample and 100 pixels between major ticks, which is 20 samples per major tick.
            float fSpacing = (float)xRect.Width / (float)(this.m_displaySize - 1);
            float majorTicks = (float)xRect.Width /
                (float)(this.m_xAxis.MajorTickCount + 1);
            float fMajorDelta = majorTicks / fSpacing;
            int nSamples = this.m_displayBuffer.Length / this.m_plotCount;
            // Empty slots on the left while the window is not yet full; the data is right-aligned,
            // as in DrawPlots.
            int iShift = this.m_displaySize - nSamples;

            int iPointCounter;
            DateTime incomingTime;
            // History mode labels from the first sample's time and the offset for the thumb
            // position. Live mode uses the displayed start time and the live leading count.
            if (this.m_bHistoryMode == true) {
                iPointCounter = this.m_historyLeadingPointCounter;
                incomingTime = this.m_dataStartTime;
            }
            else {
                iPointCounter = this.m_liveLeadingPointCounter;
                incomingTime = this.m_displayStartTime;
            }

            // Builds a composite format such as {0:f2} from the axis label precision.
            string strFormat = String.Format("0:f{0}", xA.LabelPrecision);
            string strLabelFormat = "{" + strFormat + "}";
            double fValue = 0;
            float pos = 0, fInc;
            float posLeft;
            // Partly filled window: label 0 belongs at the first sample, iShift slots from the
            // left. The first loop steps back one major tick at a time past the left edge,
            // lowering the value each step. The second loop walks right and adds one label per
            // tick. Plain labels step by m_stepSize times the samples per tick. Date labels step
            // by the samples per tick divided by m_stepSize, in seconds, for example 20 / 2 = 10
            // s.
            if (iShift > 0) {
                pos = (float)iShift / (float)(this.m_displaySize - 1) * xRect.Width;
                pos += xRect.Left;
                string sLabel;
                while (pos > xRect.Left - 1) {
                    pos -= majorTicks;
                    if (this.m_DateTimeMode == false) {
                        fValue -= ((float)this.m_stepSize * fMajorDelta);
                    }
                    else {
                        fValue -= fMajorDelta / this.m_stepSize;
                    }
                }
                posLeft = pos;
                fInc = majorTicks;
                while ((posLeft += fInc) < xRect.Right + 1) {
                    if (this.m_DateTimeMode == false) {
                        fValue += ((float)this.m_stepSize * fMajorDelta);
                        sLabel = String.Format(strLabelFormat, fValue);
                        htbl.Add(sLabel, posLeft);
                    }
                    else {
                        // AddSeconds throws when the result falls outside DateTime's range, for
                        // example before the first sample while the start time is still
                        // DateTime.MinValue. Hashtable.Add throws when two ticks format to the
                        // same text. In either case the label is stored under a placeholder key.
                        try {
                            fValue += fMajorDelta / this.m_stepSize;
                            DateTime dt = incomingTime.AddSeconds(fValue);
                            sLabel = dt.ToString(this.m_strDateTimeFormat);
                            htbl.Add(sLabel, posLeft);
                        }
                        catch {
                            sLabel = "Placeholder" + String.Format(strLabelFormat, fValue);
                            htbl.Add(sLabel, posLeft);
                        }
                    }
                }
            }
            else {
                pos = xRect.Left;
                // In live date-time mode a large leading count is folded back into range. With
                // 1000 slots and a 101-slot window, counts above 1899 map to 899 plus (count +
                // 101) mod 1000, so 2000 becomes 1000.
                if (m_DateTimeMode && (!m_bHistoryMode) && (iPointCounter > 2 * m_bufferSize - m_displaySize)) {
                    iPointCounter = m_bufferSize - m_displaySize + (iPointCounter + m_displaySize) % m_bufferSize;
                }
                if (iPointCounter > 0) {
                    // The label origin, sample 0 or the start time, is placed iPointCounter
                    // samples to the left of the strip. Ticks therefore stay on whole multiples of
                    // the tick interval counted from the first sample as the data scrolls. The
                    // walk that follows grows with the count.
                    pos -= (((float)iPointCounter * fSpacing));
                }
                fValue = 0;
                posLeft = pos;
                if (iPointCounter == 0) {
                    string sLabel;
                    if (m_DateTimeMode == false) {
                        sLabel = String.Format(strLabelFormat, fValue);
                        htbl.Add(sLabel, posLeft);
                    }
                    else {
                        try {
                            DateTime dt = incomingTime;
                            sLabel = dt.ToString(this.m_strDateTimeFormat);
                            htbl.Add(sLabel, posLeft);
                        }
                        catch {
                            sLabel = "Placeholder" + String.Format(strLabelFormat, fValue);
                            htbl.Add(sLabel, posLeft);
                        }
                    }
                }
                fInc = majorTicks;
                // Ticks left of the strip are stepped over without labels. Only positions whose
                // rounded value lies at or right of the left edge are added, up to one pixel past
                // the right edge.
                while ((posLeft += fInc) <= (xRect.Right + 1)) {
                    if (m_DateTimeMode == false) {
                        fValue = fValue + ((float)this.m_stepSize * fMajorDelta);
                        if ((int)Math.Round((double)posLeft) >= xRect.Left) {
                            string sLabel = String.Format(strLabelFormat, fValue);
                            htbl.Add(sLabel, posLeft);
                        }
                    }
                    else {
                        try {
                            fValue += fMajorDelta / this.m_stepSize;
                            if ((int)Math.Round((double)posLeft) >= xRect.Left) {
                                DateTime dt = incomingTime.AddSeconds(fValue);
                                string sLabel = dt.ToString(this.m_strDateTimeFormat);
                                htbl.Add(sLabel, posLeft);
                            }
                        }
                        catch {
                            string sLabel = "Placeholder" + String.Format(strLabelFormat, fValue);
                            htbl.Add(sLabel, posLeft);
                        }
                    }
                }
            }

            // Minor ticks split each major interval into MinorTickCount + 1 parts. They are keyed
            // by a running integer, since only their positions are used.
            float fMinorInc = fInc / (this.m_xAxis.MinorTickCount + 1);
            float posMin = Int32.MaxValue;
            foreach (float f in htbl.Values) {
                if (f < posMin) {
                    posMin = f;
                }
            }
            int iKey = 0;
            // The interval before the leftmost major tick is filled first, keeping only positions
            // on the strip. Each major tick then contributes its own position and the minor
            // positions after it, up to the right edge.
            posLeft = posMin - fInc;
            for (int iC = 0; iC <= this.m_xAxis.MinorTickCount; iC++) {
                string minLabel = iKey.ToString();
                if (posLeft >= xRect.Left) {
                    htblMinorReturn.Add(minLabel, posLeft);
                    iKey++;
                }
                posLeft += fMinorInc;
            }
            foreach (float f in htbl.Values) {
                posLeft = f;
                for (int iC = 0; iC <= this.m_xAxis.MinorTickCount; iC++) {
                    string minLabel = iKey.ToString();
                    if (posLeft <= xRect.Right) {
                        htblMinorReturn.Add(minLabel, posLeft);
                        iKey++;
                    }
                    posLeft += fMinorInc;
                }
            }
            // The ScrollableAxis draws the labelled major positions and the minor positions. The
            // strip rectangle is stored for RunBlock's invalidation.
            xA.Draw(g, xRect, htbl, htblMinorReturn);
            this.PlotRectangle = plotRectangle;
            this.m_xAxisRectangle = xRect;
        }

        /// <summary>
        /// Draws the plot area, grid, and plots
        /// </summary>
        /// <param name="g"> graphics context</param>
        /// <remarks>Does not update any properties.</remarks>
        protected override void DrawPlots(Graphics g) {
            // Clip order: the incoming clip is saved, and drawing is clipped first to the plot
            // rectangle for the background and grid. It is then clipped to the 2-pixel inset for
            // the traces, and the saved clip is restored at the end.
            Rectangle plotRectangle = this.PlotRectangle;
            //
            // clip the window
            //
            Region rOutside = g.Clip;
            Rectangle cRect = plotRectangle;
            g.SetClip(cRect);
            //
            // draw the plot background and border
            //
            Rectangle plotBack = this.m_plotRectangle;
            // The background and grid fill the rectangle inset by 2 pixels, leaving room for the
            // border drawn last.
            plotBack.Inflate(-2,-2);
            SolidBrush sb = new SolidBrush(this.m_plotBackground);
            g.FillRectangle(sb, plotBack);
            sb.Dispose();
            this.DrawGrids(g, plotBack);
            //
            // clip inside the plot border but over the grid
            //
            plotRectangle.Inflate(-2,-2);
            Rectangle plotClipRectangle = new Rectangle(plotRectangle.X,
                plotRectangle.Y, plotRectangle.Width, plotRectangle.Height);
            g.SetClip(plotClipRectangle);
            //
            // draw the signal. Note how the data is checked to see if the
            // plot actually should be drawn first
            //
            if (this.m_displayBuffer != null) {
                // A trace needs at least two samples to draw a segment, so a single buffered
                // sample shows nothing.
                int nSamples = this.m_displayBuffer.Length / this.m_plotCount;
                // The horizontal scale matches DrawXAxis: the window's slots span the width. The
                // vertical scale maps the Y axis range onto the height, so values outside that
                // range run past the clip and are cut off.
                if (nSamples > 1) {
                    //
                    // width per sample in pixels
                    //
                    double fSampleWidth = (double)(plotRectangle.Right - plotRectangle.Left) /
                        (double)(this.m_displaySize - 1);
                    //
                    // delta in pixels
                    //
                    double pixelDelta = (plotRectangle.Bottom - plotRectangle.Top)/
                        (this.m_yAxis.MaxValue - this.m_yAxis.MinValue);
                    for (int i = 0; i < this.m_plotCount; i++) {
                        // Hidden plots are skipped here but still receive data.
                        if (this.m_liveBuffer[i].Visible == true) {
                            // Right alignment: with 101 slots, 41 samples and a 500-pixel width,
                            // the first point is at X + 300 and the last at X + 500, the right
                            // edge.
                            double dxStart = plotRectangle.X +
                                fSampleWidth * (this.m_displaySize-nSamples);
                            double dx = dxStart;
                            double dy = plotRectangle.Bottom -
                                pixelDelta  * (this.m_displayBuffer[i,0] - this.m_yAxis.MinValue);
                            double dxPrev = dx;
                            double dyPrev = dy;
                            Color c = this.m_liveBuffer[i].Color;
                            //
                            // draw the plot from the buffer of data
                            //
                            using(Pen p = new Pen (c)) {
                                for (int j = 1; j < nSamples; j++) {
                                    dx = dxStart + fSampleWidth * j;
                                    dy = (double)plotRectangle.Bottom -
                                        pixelDelta * 
                                        (this.m_displayBuffer[i,j] - this.m_yAxis.MinValue);
                                    // Each segment's end points are truncated to whole pixels.
                                    g.DrawLine(p, (int)dxPrev, (int)dyPrev,
                                        (int)dx, (int)dy);
                                    dxPrev = dx;
                                    dyPrev = dy;
                                }
                            }
                        }
                    }
                }
            }
            //
            // draw a border outside
            //
            Pen bp = new Pen(this.XAxis.TickLabelColor);
            // The border uses the X axis tick label colour and is drawn around the inset
            // background rectangle.
            g.DrawRectangle(bp, plotBack);
            bp.Dispose();
            g.Clip = rOutside;
            rOutside.Dispose();
            // The inset rectangle is written back to PlotRectangle.
            this.PlotRectangle = plotRectangle;
        }

        /// <summary>
        /// Updates the minimum and maximum values on the Y Axis according
        /// to the buffer of points drawn
        /// </summary>
        protected override void ApplyAutoScaling() {
            // Scans visible plots only. In history mode it scans the whole history copy, every
            // buffered point and not just the scrolled window. In live mode it scans the displayed
            // window.
            if ((this.m_autoScale != AutoScale.None) && (this.m_plotCount > 0)) {
                //
                // this prevents overdrawing and annoying flashes in-between
                // updates
                //
                this.m_bScaling = true;
                double dvalMin = Double.MaxValue;
                double dvalMax = Double.MinValue;
                if (this.m_bHistoryMode == true) {
                    for (int m = 0; m < this.m_plotCount; m++) {
                        if (this.m_liveBuffer[m].Visible == true) {
                            for (int i = 0; i < this.m_pointsInBuffer; i++) {
                                dvalMin = Math.Min(this.m_historyBuffer[m, i], dvalMin);
                                dvalMax = Math.Max(this.m_historyBuffer[m, i], dvalMax);
                            }
                        }
                    }
                }
                else {
                    int n = this.m_displayBuffer.Length / this.m_plotCount;
                    for (int m = 0; m < this.m_plotCount; m++) {
                        if (this.m_liveBuffer[m].Visible == true) {
                            for (int i = 0; i < n; i++) {
                                dvalMin = Math.Min(this.m_displayBuffer[m, i], dvalMin);
                                dvalMax = Math.Max(this.m_displayBuffer[m, i], dvalMax);
                            }
                        }
                    }
                }
                //
                // only scale if outside limits
                //
                double delta = dvalMax - dvalMin;
                // A range with spread pads 10 % of the span on the side or sides being scaled:
                // values from 20 to 70 give 15 to 75 under AutoScale.Both.
                if (dvalMin > dvalMax) {
                    // no visible sample, so the axis keeps its limits
                }
                else if (Math.Abs(delta) > 0) {
                    if ((this.m_autoScale == AutoScale.Max) ||
                        (this.m_autoScale == AutoScale.Both)) {
                        this.m_yAxis.MaxValue = dvalMax + 0.1 * (delta);
                    }
                    if ((this.m_autoScale == AutoScale.Min) ||
                        (this.m_autoScale == AutoScale.Both)) {
                        this.m_yAxis.MinValue = dvalMin - 0.1 * (delta);
                    }
                }
                else {
                    // A flat trace at zero gets -1 to 1 on both limits, whatever the AutoScale
                    // setting. A flat trace at 50 gets 45 to 55 under AutoScale.Both.
                    if (dvalMax == 0) {
                    //
                    // set the default y-range that works for channels 0 and any neighborhood 
                    // of 0
                    //
                        this.m_yAxis.MaxValue = 1;
                        this.m_yAxis.MinValue = -1;
                    }
                    else {
                        if ((this.m_autoScale == AutoScale.Max) ||
                            (this.m_autoScale == AutoScale.Both)) {
                            this.m_yAxis.MaxValue = dvalMax + 0.1 * Math.Abs(dvalMax);
                        }
                        if ((this.m_autoScale == AutoScale.Min) ||
                            (this.m_autoScale == AutoScale.Both)) {
                            this.m_yAxis.MinValue = dvalMin - 0.1 * Math.Abs(dvalMin);
                        }
                    }
                }
                this.m_bScaling = false;
            }
        }

        /// <summary>
        /// Updates scroll bar bounds according to current plot state,
        /// and allocates a new display buffer.
        /// </summary>
        protected void UpdateScrollBarLimits() {
            // For history mode, the display buffer gets a full window once more than a window is
            // buffered, and otherwise everything buffered. The new array stays zero until
            // ShowHistory fills it. The scroll range ends where the last full window starts: 1000
            // points and 101 slots give 899.
            if (this.m_pointsInBuffer > this.m_displaySize) {
                this.m_displayBuffer = new double[this.m_plotCount, this.m_displaySize];
                this.m_scrollBarMax = this.m_pointsInBuffer - this.m_displaySize;
            }
            else {
                this.m_displayBuffer = new double[this.m_plotCount, this.m_pointsInBuffer];
                this.m_scrollBarMax = 0;
            }
            this.ScrollBar.Maximum = this.m_scrollBarMax;
            // Keeps the current thumb position if it is still in range; otherwise moves it to the
            // new end.
            this.ScrollBar.Value = Math.Min(this.ScrollBar.Value, this.ScrollBar.Maximum);
            if (this.m_pointsInBuffer > this.m_displaySize) {
                // m_displayFrom is derived again from m_displayTo, so live mode resumes with a
                // window of the current width.
                this.m_displayFrom = this.m_displayTo - this.m_displaySize;
                if (this.m_displayFrom < 0) {
                    this.m_displayFrom = this.m_displayFrom + this.m_bufferSize;
                }
            }
            else {
                this.m_displayFrom = 0;
            }
        }

        /// <summary>
        /// Updates the internal variables for size and point counters
        /// </summary>
        protected void UpdateDisplayBuffer() {
            // A buffer equal to the window uses the overwrite path; anything larger keeps history
            // beyond the window.
            if (this.m_bufferSize > this.m_displaySize) {
                //
                // history mode
                this.UpdateDisplayWithHistory();
            }
            else {
                this.UpdateDisplayWithNoHistory();
            }
        }

        /// <summary>
        /// Updates the display when a history option is being used
        /// </summary>
        protected void UpdateDisplayWithHistory() {
            //
            // figure out whether the window is still growing,
            // displayFrom = increases with the window size
            //
            if (this.m_pointsInBuffer < this.m_bufferSize) {
                // m_pointsInBuffer counts valid samples and stops at the buffer length.
                this.m_pointsInBuffer += this.m_sampleCount;
                if (this.m_pointsInBuffer > this.m_bufferSize) {
                    this.m_pointsInBuffer = this.m_bufferSize;
                }
            }
            // m_displayTo is one past the newest slot and stays between 1 and m_bufferSize once
            // data exists. It wraps only when it passes m_bufferSize, so the value m_bufferSize
            // means the window ends at the last slot.
            this.m_displayTo += this.m_sampleCount;
            //
            // see if displayTo has wound around
            //
            if (this.m_displayTo > this.m_bufferSize) {
                this.m_displayTo -= this.m_bufferSize;
            }
            // Trace with 1000 slots and a 101-slot window: m_displayFrom stays 0 until the 102nd
            // sample moves it to 1, and at m_displayTo 1000 it is 899. The next sample wraps
            // m_displayTo to 1; m_displayFrom is now the larger index and advances to 900, giving
            // 1000 - 899 = 101 samples.
            if (this.m_displayTo - this.m_displayFrom > this.m_displaySize) {
                //
                // there are as many points as we are supposed to display
                //
                this.m_displayFrom = this.m_displayTo - this.m_displaySize;
            }
            else if (this.m_displayFrom > this.m_displayTo) {
                this.m_displayFrom += this.m_sampleCount;
            }
            if (this.m_displayFrom >= this.m_bufferSize) {
                this.m_displayFrom -= this.m_bufferSize;
            }

            //
            // plot only when we are in live mode
            //
            int nSamples;
            if (this.m_displayTo > this.m_displayFrom) {
                nSamples = this.m_displayTo - this.m_displayFrom;
            }
            else {
                nSamples = this.m_bufferSize - (this.m_displayFrom - this.m_displayTo);
            }

            // In history mode only the indices move, and the frozen view stays as it is until
            // history mode is left.
            if (this.m_bHistoryMode == false) {
                //
                // display from can start poutside the history buffer
                // once filling is complete, so the window needs to resize to
                // fit within the buffer
                //
                this.m_displayBuffer = new double[this.m_plotCount, nSamples];
                for (int i = 0; i < this.m_plotCount; i++) {
                    int iIndex = this.m_displayFrom;
                    for (int j = 0; j < nSamples; j++) {
                        this.m_displayBuffer[i,j] = this.m_liveBuffer[i][iIndex];
                        iIndex++;
                        if (iIndex >= this.m_bufferSize) {
                            iIndex = 0;
                        }
                    }
                }
                //
                // display becomes square, so a scroll bar is necessary,
                // if the scroll bar is still not at it's maximum capacity,
                // let it move
                //
                if (this.m_scrollBarMax < this.m_scrollBarUpperLimit) {
                     // While below its cap, the scroll range follows the window start, which
                     // before the first wrap equals the number of points behind the window. Once
                     // it reaches m_bufferSize - m_displaySize it stays there.
                     this.m_scrollBarMax = this.m_displayFrom;
                }
            }
            // Counts the samples that have left the window on the left, for the X axis labels. The
            // first time the window start moves, the counter jumps to it; after that it grows by
            // each batch.
            if (this.m_displayFrom > 0) {
                if (this.m_liveLeadingPointCounter == 0) {
                    this.m_liveLeadingPointCounter += this.m_displayFrom;
                }
                else {
                    this.m_liveLeadingPointCounter += this.m_sampleCount;
                }
            }
        }

        /// <summary>
        /// Updates the display when no history option is being used
        /// </summary>
        protected void UpdateDisplayWithNoHistory() {
            //
            // basically, we don't have to do anything since we are
            // overwriting previous points
            //
            //
            // figure out whether the window is still growing,
            // displayFrom = increases with the window size
            //
            if (this.m_pointsInBuffer < this.m_bufferSize) {
                this.m_pointsInBuffer += this.m_sampleCount;
                if (this.m_pointsInBuffer > this.m_bufferSize) {
                    this.m_pointsInBuffer = this.m_bufferSize;
                }
            }
            // Here the buffer is exactly the window, so a wrap of m_displayTo means every slot is
            // in use. From then on m_bRecycle makes m_displayFrom follow by each batch, which
            // keeps the oldest sample first. With 101 slots, the 102nd sample sets m_displayTo to
            // 1 and m_displayFrom to 1.
            this.m_displayTo += this.m_sampleCount;
            //
            // see if displayTo has wound around
            //
            if (this.m_displayTo > this.m_bufferSize) {
                this.m_displayTo = this.m_displayTo - this.m_bufferSize;
                this.m_bRecycle = true;
            }
            //
            // this winds around
            //
            if (this.m_bRecycle) {
                this.m_displayFrom += this.m_sampleCount;
            }
            if (this.m_displayFrom >= this.m_bufferSize) {
                this.m_displayFrom -= this.m_bufferSize;
            }
            //
            // plot only when we are in live mode
            //
            int nSamples = this.m_pointsInBuffer;

            // All buffered samples are shown, oldest first, starting at m_displayFrom.
            if (this.m_bHistoryMode == false) {
                //
                // display from can start poutside the history buffer
                // once filling is complete, so the window needs to resize to
                // fit within the buffer
                //
                this.m_displayBuffer = new double[this.m_plotCount, nSamples];
                for (int i = 0; i < this.m_plotCount; i++) {
                    int iIndex = this.m_displayFrom;
                    for (int j = 0; j < nSamples; j++) {
                        this.m_displayBuffer[i,j] = this.m_liveBuffer[i][iIndex];
                        iIndex++;
                        if (iIndex >= this.m_bufferSize) {
                            iIndex = 0;
                        }
                    }
                }
                //
                // display becomes square, so a scroll bar is necessary,
                // if the scroll bar is still not at it's maximum capacity,
                // let it move
                //
                if (this.m_scrollBarMax < this.m_scrollBarUpperLimit) {
                     this.m_scrollBarMax = this.m_displayFrom;
                }
            }
            // The leading count starts only after the first wrap, since before that no sample has
            // left the window.
            if (this.m_bRecycle) {
                if (this.m_liveLeadingPointCounter == 0) {
                    this.m_liveLeadingPointCounter += this.m_displayFrom;
                }
                else {
                    this.m_liveLeadingPointCounter += this.m_sampleCount;
                }
            }
        }

        /// <summary>
        /// Displays the values stored in the history buffer
        /// </summary>
        /// <remarks>Only does work if the display buffer does not point to null</remarks>
        protected void ShowHistory() {
            // Does nothing while no display buffer exists, such as before the first sample or
            // after Reset.
            if (this.m_displayBuffer != null) {
                //
                // since the other stuff pertains to live view, switch over to the new data
                // and dependent variables don't work here - they're super jagged
                //
                int count = Math.Min(this.m_pointsInBuffer, this.m_displaySize);
                // Label offset for the scrolled view. While the buffer is filling, the thumb
                // position equals the number of points before the window. Once the buffer is full,
                // it is the saved live count minus the thumb's distance from its end.
                if (this.m_pointsInBuffer < this.m_bufferSize) {
                    this.m_historyLeadingPointCounter = this.ScrollBar.Value;
                }
                else {
                    this.m_historyLeadingPointCounter = this.m_pointCounterSave -
                        (this.ScrollBar.Maximum - this.ScrollBar.Value);
                }
                for (int j = 0; j < this.m_plotCount; j++) {
                    // Copies count columns starting at the thumb position. Value runs from 0 to
                    // m_pointsInBuffer - m_displaySize, so the last position shows the newest
                    // window.
                    int iIndex = this.ScrollBar.Value;
                    for (int i = 0; i < count; i++) {
                        this.m_displayBuffer[j,i] = this.m_historyBuffer[j,iIndex];
                        iIndex++;
                        if (iIndex >= this.m_bufferSize) {
                            iIndex = 0;
                        }
                    }
                }
                // Repaints only the plot and X axis areas, since the labels shift with the thumb.
                Rectangle r = Rectangle.Union(this.PlotRectangle, this.XRectangle);
                this.Invalidate(r);
            }
        }

        /// <summary>
        /// Restores the points from the history buffer to display after
        /// having hit history view mode
        /// </summary>
        protected void RestoreDisplayBuffer() {
            // Refills the existing m_displayBuffer from the live window without reallocating. The
            // buffer must already have at least as many columns as the window holds samples.
            int nSamples;
            if (this.m_displayTo > this.m_displayFrom) {
                nSamples = this.m_displayTo - this.m_displayFrom;
            }
            else {
                nSamples = this.m_bufferSize - (this.m_displayFrom - this.m_displayTo);
            }
            for (int i = 0; i < this.m_plotCount; i++) {
                int iIndex = this.m_displayFrom;
                for (int j = 0; j < nSamples; j++) {
                    this.m_displayBuffer[i,j] = this.m_liveBuffer[i][iIndex];
                    iIndex++;
                    if (iIndex >= this.m_bufferSize) {
                        iIndex = 0;
                    }
                }
            }
        }
      
        /// <summary>
        /// Allocates memory for all buffers (live and history)
        /// </summary>
        /// <remarks>Don't worry about plot count, because we don't know it yet.
        /// All this matters is the buffer size.</remarks>
        protected void AllocateBuffers() {
            // All eight plots must exist here. Each is resized to the buffer length, and the
            // history copy is replaced by a new, zeroed array of eight rows.
            for (int i = 0; i < 8 ; i++) {
                this.m_liveBuffer[i].Size = this.m_bufferSize;
            }
            this.m_historyBuffer = new double[8, this.m_bufferSize];
        }
        #endregion
        
        #region Message Handlers

        /// <summary>
        /// Runs on every Value change, whether from the user or from code: it records the position
        /// and refills the history view.
        /// </summary>
        private void ScrollBar_Scroll(object sender, EventArgs e) {
            this.m_scrollBarPosition = this.ScrollBar.Value;
            this.ShowHistory();
        }

        #endregion
      
        #region Instance variables
        private System.ComponentModel.Container components = default(System.ComponentModel.Container);
        
        /// <summary>
        /// Eight plots, each a circular buffer of m_bufferSize values written at m_startIndex, plus
        /// the colour and visibility used when drawing.
        /// </summary>
        private Plot[] m_liveBuffer;
        /// <summary>
        /// Snapshot indexed [plot, column], taken on entering history mode, with column 0 the
        /// oldest sample.
        /// </summary>
        private double[,] m_historyBuffer;
        /// <summary>
        /// Window indexed [plot, sample] that is drawn and auto-scaled, oldest sample first; null
        /// before the first sample and after Reset.
        /// </summary>
        private double[,] m_displayBuffer; // live or history
        private bool m_bHistoryMode;
        //
        // count-related parameters
        //
        private int m_displaySize;
        /// <summary>
        /// Samples that have left the live window on the left; this count offsets the X axis
        /// labels.
        /// </summary>
        private int m_liveLeadingPointCounter;
        private int m_historyLeadingPointCounter;
        /// <summary>
        /// The live leading count captured on entering history mode.
        /// </summary>
        private int m_pointCounterSave;

        private int m_bufferSize;
        /// <summary>
        /// Kept equal to m_bufferSize by the constructor and the BufferSize setter.
        /// </summary>
        private int m_secondaryBufferSize;
        /// <summary>
        /// Reciprocal of StepSize; in date-time mode it is the number of slots per second.
        /// </summary>
        private double m_stepSize;
        private string m_strDateTimeFormat = "h:mm:ss";
        private DateLabelFormat m_DateTimeFormat = DateLabelFormat.Time_HHMMSS;

        /// <summary>
        /// Valid samples in the live buffer, stopping at m_bufferSize.
        /// </summary>
        private int m_pointsInBuffer;
        /// <summary>
        /// Start of the shown window in the live buffer. Together with m_displayTo, one past the
        /// newest slot, it describes a circular range.
        /// </summary>
        private int m_displayFrom;
        private int m_displayTo;
        /// <summary>
        /// Next slot to write. In date-time mode it may equal m_bufferSize between calls and is
        /// wrapped at the start of the next call.
        /// </summary>
        private int m_startIndex;
        private int m_endIndex;
        /// <summary>
        /// Set when m_displayTo wraps in the no-history path; from then on m_displayFrom advances
        /// with each batch.
        /// </summary>
        private bool m_bRecycle;

        private bool m_bShowMode;
        //
        // scrolling-related parameters
        //
        private System.Windows.Forms.HScrollBar ScrollBar;
        private int m_scrollBarPosition;
        /// <summary>
        /// Upper end of the scroll range applied on entering history mode. In live mode it grows
        /// with m_displayFrom up to m_scrollBarUpperLimit.
        /// </summary>
        private int m_scrollBarMax;
        private int m_scrollBarUpperLimit;
        //
        // date/time:
        //
        private bool m_DateTimeMode; // default false
        private DateTime m_startTime;
        /// <summary>
        /// Environment.TickCount readings in milliseconds; m_startTicks is the origin from which
        /// date-time slots are numbered.
        /// </summary>
        public long m_previousTicks;
        public long m_startTicks;
        /// <summary>
        /// Time at the label origin in live mode; when the slot count wraps it is set one full
        /// buffer span before now.
        /// </summary>
        private DateTime m_displayStartTime;
        /// <summary>
        /// Time of the first sample, used as the label origin in history mode.
        /// </summary>
        private DateTime m_dataStartTime;
        /// <summary>
        /// Unwrapped copy of m_startIndex from the previous call, used to count slots across a
        /// wrap.
        /// </summary>
        private int m_dateStartIndex;
        //
        #endregion
        
    }
    
    //end class
}
//end namespace
