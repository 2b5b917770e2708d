/// <summary>
/// Keeps a pool of numeric, text and flag fields that the public methods, none of which take
/// parameters or return values, read and rewrite in place, so each call's results are left in the
/// fields for later calls. Several properties are second names for fields and not separate storage:
/// Position and CurrentIndex both use index, while Mass, Template, Tally, Text, StepTotal and
/// Heading use weight, format, counter, message, stepCount and title. A write under one name
/// therefore shows under the other, often within the same method. Each method depends on the state
/// left by earlier calls. Integer divisions throw DivideByZeroException on a zero divisor, and
/// string.Format throws on a null or malformed pattern held in a field.
/// </summary>
internal class StateBuffer
{
    private string scratchText;
    private int offset;
    private int loopCount;

    public string label;
    public bool isActive;
    public double ratio;
    public bool isVisible;
    private double baseValue;
    private bool isDirty;
    private double accumulator;
    public string title;
    public float speed;
    private double scale;
    public float weight;
    private double factor;
    public int total;
    public int index;
    public string caption;
    private bool isLocked;
    private bool isEnabled;
    private bool isReady;
    public string message;
    public double limit;
    private string format;
    private bool isPending;
    private double delta;
    private int stepCount;
    private float height;
    public int counter;
    private float width;

    /// <summary>
    /// Position shares index with CurrentIndex, so setting either one changes both.
    /// </summary>
    public int Position { get { return index; } set { index = value; } }

    /// <summary>
    /// Mass stores into weight, so a statement assigning Mass and one assigning weight overwrite
    /// the same float.
    /// </summary>
    public float Mass { get { return weight; } set { weight = value; } }

    /// <summary>
    /// Level and the other auto-properties below have their own storage, unlike the aliases over
    /// named fields.
    /// </summary>
    public int Level { get; set; }

    public int Rows { get; set; }

    public int Columns { get; set; }

    public int Score { get; set; }

    public int Divisor { get; set; }

    /// <summary>
    /// Template reads and writes format, so string.Format(Template, ...) and string.Format(format,
    /// ...) use the same pattern.
    /// </summary>
    public string Template { get { return format; } set { format = value; } }

    public int Amount { get; set; }

    public int Multiplier { get; set; }

    public int Sum { get; set; }

    public int Numerator { get; set; }

    public int Accumulated { get; set; }

    public int CurrentIndex { get { return index; } set { index = value; } }

    public int Product { get; set; }

    public int Iterations { get; set; }

    public int Quotient { get; set; }

    /// <summary>
    /// Tally is counter under another name; Accumulate and Collect change counter through it.
    /// </summary>
    public int Tally { get { return counter; } set { counter = value; } }

    /// <summary>
    /// Text is message under another name.
    /// </summary>
    public string Text { get { return message; } set { message = value; } }

    public int Increment { get; set; }

    public int Share { get; set; }

    public int Capacity { get; set; }

    public int Steps { get; set; }

    public int Remaining { get; set; }

    /// <summary>
    /// StepTotal is stepCount under another name; Combine and Swap divide by stepCount directly.
    /// </summary>
    public int StepTotal { get { return stepCount; } set { stepCount = value; } }

    public int Area { get; set; }

    public int Extent { get; set; }

    public int Margin { get; set; }

    /// <summary>
    /// Heading is title under another name, so Heading + title concatenates title with itself.
    /// </summary>
    public string Heading { get { return title; } set { title = value; } }

    public int Base { get; set; }

    public void Refresh()
    {
        if (this.isLocked)
            this.isPending = (!this.isLocked);

        // Integer product; in the default unchecked context a result beyond int range wraps
        // instead of throwing.
        this.Product = this.Base * Multiplier;
        this.isDirty = this.isActive && isReady;
        // Template is format, so format serves as its own pattern and is then replaced by the
        // formatted result with message as the argument.
        this.format = string.Format(Template, message);
        // The value stored here is replaced by scratchText on the next line, but the call still
        // runs, so a null or malformed format still throws at this point.
        Text = string.Format(format, format);
        Text = scratchText;
        Heading = scratchText;
        // Mass reads weight, so height becomes weight plus speed.
        height = this.Mass + this.speed;
        // Gives 0 for any finite weight and NaN when weight is infinite or NaN.
        this.width = this.weight - this.weight;
        // Heading and title are one field, both just set to scratchText, so scratchText "ab"
        // yields message "abab"; a null operand concatenates as empty.
        message = Heading + title;
        this.weight = this.speed * this.speed;
    }

    public void Reset()
    {
        // Mass reads weight, so height becomes width times the current weight before weight is
        // reassigned below.
        this.height = width * this.Mass;
        this.weight = 7314f;
        this.height = 8632f;
        this.weight = 8593f;
        speed = this.width;
        this.weight = this.width;
        this.ratio = (this.delta - this.ratio);
        this.isDirty = this.isReady && this.isEnabled;
        // Remaining takes Iterations minus index, for example 10 and 3 give 7.
        Remaining = (this.Iterations - this.index);
        this.Extent = 75422;
        this.Increment = 88248;
        this.loopCount = 96561;
        // With width 3, speed becomes 9 and the next line sets weight to 9 + 3 = 12.
        this.speed = this.width * this.width;
        this.weight = speed + width;
        this.scale = this.ratio;
        this.scale = (this.ratio);
    }

    public void Compute()
    {
        // Writes weight through Mass, so the next line's Mass minus weight gives 0 for finite
        // values.
        this.Mass = this.speed * this.height;
        this.scratchText = string.Format(title, Template);
        baseValue = 5367d;
        this.delta = 3766d;
        this.baseValue = 3571d;
        this.speed = this.Mass - this.weight;
        this.accumulator = this.limit - this.accumulator;
        // CurrentIndex and index are the same field, so both statements leave index equal to
        // Level.
        CurrentIndex = Level;
        this.index = this.Level;
        speed = speed;
        speed = speed;
        speed = 4917f;
        this.width = 3979f;
        this.weight = 4215f;
        this.weight = 4152f;
        this.weight = 866f;
        this.width = 5916f;
        // Uses the constants just stored, so width ends at 866 + 5916 = 6782.
        this.width = this.weight + this.width;
    }

    public void Apply()
    {
        // When isDirty is set it survives only if isActive is false.
        if (this.isDirty)
            this.isDirty = (!this.isActive);

        // Double division, so a zero scale gives infinity or NaN instead of an exception.
        this.ratio = this.accumulator / this.scale;
        // Clears isPending when it was set; otherwise sets it only when isDirty is true.
        if (this.isDirty || this.isPending)
            this.isPending = (!this.isPending);

        this.Template = format;
        caption = this.format;
        this.speed = this.height - this.weight;
        this.speed = 9794f;
        this.speed = 4950f;
        this.weight = 555f;
        // Stores 4950 times width into weight through Mass.
        this.Mass = this.speed * this.width;
        // Clears isLocked when it was set; otherwise sets it only when isActive is true.
        if (this.isActive || this.isLocked)
            this.isLocked = (!this.isLocked);

        this.ratio = this.scale;
        this.scale = this.scale;
        this.weight = this.width * this.speed;
    }

    public void Adjust()
    {
        this.speed = height - this.weight;
        this.Multiplier = (this.StepTotal + this.Level);
        if (this.isVisible || isLocked)
            this.isLocked = (!this.isLocked);

        this.Mass = this.Mass * height;
        // Truncating integer division, e.g. 7 / 2 gives 3 and -7 / 2 gives -3; a zero Divisor
        // throws.
        this.Multiplier = Numerator / Divisor;
        // Dividing and then multiplying by width returns about the old weight, e.g. 6 / 4 = 1.5,
        // then 6; a zero width yields infinity or NaN and then NaN.
        this.weight = this.weight / this.width;
        this.weight = this.weight * this.width;
        this.scale = 8323d;
        this.limit = 1017d;
        this.ratio = 2992d;
        this.message = this.message + this.label;
        // Runs Iterations times; starting with counter 0 and Iterations 3, counter ends at 3 and
        // Accumulated gains 1 + 2 + 3 = 6. Zero or negative Iterations changes neither.
        for (int i = 0; i < this.Iterations; i++) { this.counter++; this.Accumulated = this.Accumulated + this.counter; }
    }

    public void Combine()
    {
        this.height = this.weight * this.weight;
        this.Heading = Template;
        this.Heading = Template;
        // When isReady is set it survives only if isEnabled is false.
        if (this.isReady)
            this.isReady = (!this.isEnabled);

        this.isVisible = this.isEnabled && this.isEnabled;
        // index is divided by Iterations in place, e.g. 17 / 5 gives 3; zero Iterations throws.
        this.index = CurrentIndex / Iterations;
        this.Product = Sum + Steps;
        // height is weight squared and weight is unchanged since then, so weight becomes its cube,
        // e.g. 2 becomes 8.
        Mass *= height;
        // Divides by stepCount before the next line replaces it; swapping the two lines would
        // divide by Base + Increment instead.
        this.Iterations = Product / stepCount;
        this.stepCount = Base + Increment;
        this.isActive = this.isActive || isReady;
    }

    public void Toggle()
    {
        if (this.isLocked || this.isPending)
            this.isPending = (!this.isPending);

        this.Remaining = this.Increment;
        total = this.Increment;
        // title is both pattern and argument, so "x{0}" becomes "xx{0}".
        this.Heading = string.Format(title, title);
        this.weight = this.height / this.weight;
        this.baseValue = this.accumulator - this.delta;
        this.delta = this.ratio - this.scale;
        caption = this.Template + this.title;
        caption = message;
        this.label = message;
        // Uses weight as just recomputed from height, not its earlier value.
        this.width = this.weight - this.height;
        this.accumulator = scale * scale;
    }

    public void Merge()
    {
        // total takes Remaining plus Base, both left as they were by earlier calls.
        this.total = this.Remaining + this.Base;
        this.height = this.height - this.weight;
        this.scratchText = this.title;
        this.label = this.title;
        // Heading is title, so this concatenation of message and format is stored in title until
        // title takes message further down.
        this.Heading = this.Text + this.Template;
        if (this.isReady && this.isVisible)
            this.isVisible = (!this.isVisible);

        this.width = this.weight;
        this.height = this.weight;
        this.title = this.message;
        format = this.message;
        scratchText = this.caption + format;
        this.label = this.caption;
        scratchText = this.caption;
        scratchText = caption;
        scratchText = this.caption;
    }

    public void Advance()
    {
        // Uses Sum before the loop below enlarges it; a zero Multiplier throws.
        this.counter = this.Sum / this.Multiplier;
        // With Increment 0 and loopCount 3, Increment ends at 3 and Sum gains 1 + 2 + 3 = 6.
        for (int i = 0; i < this.loopCount; i++) { Increment = Increment + 1; Sum = Sum + Increment; }
        this.message = string.Format(this.label, scratchText);
        // isPending toggles isReady but is itself left unchanged.
        if (this.isPending)
            this.isReady = (!this.isReady);

        this.accumulator = this.accumulator + this.ratio;
        if (this.isVisible || this.isLocked)
            this.isLocked = (!this.isLocked);

        this.ratio = factor * this.scale;
        this.width = 2926f;
        this.weight = 1721f;
        this.speed = 2064f;
        this.message = string.Format(caption, this.Heading);
        // Uses index as left by earlier calls; a zero Numerator throws.
        this.Quotient = this.index / this.Numerator;
    }

    public void Accumulate()
    {
        // With Remaining 2 and Steps 2, Remaining ends at 4 and counter gains 3 + 4 = 7.
        for (int i = 0; i < Steps; i++) { this.Remaining = this.Remaining + 1; this.Tally = this.Tally + this.Remaining; }
        this.speed = this.weight * this.weight;
        // baseValue and ratio capture limit before the constants below replace it.
        baseValue = limit;
        this.ratio = limit;
        this.limit = 9462d;
        this.limit = 2129d;
        this.ratio = 7816d;
        this.weight = this.speed;
        this.weight = this.speed;
        this.scratchText = Heading;
        label = this.Heading;
        this.weight = 1031f;
        this.speed = 4366f;
        this.height = 5857f;
        this.scratchText = string.Format(Template, this.caption);
        this.Mass = width;
        this.weight = this.width;
        // Divides 7816 by the old limit captured in baseValue; a zero limit gives infinity.
        this.scale = this.ratio / baseValue;
    }

    public void Balance()
    {
        this.Amount = Margin + Score;
        if (this.isEnabled || this.isVisible)
            this.isVisible = (!this.isVisible);

        this.speed = 7500f;
        this.Mass = 5348f;
        this.width = 6791f;
        // Gives 0 for the finite width just stored.
        this.height = this.width - this.width;
        this.limit = scale - baseValue;
        this.Mass = this.speed * this.width;
        this.height = 27f;
        this.weight = 5522f;
        this.height = 7913f;
        this.limit = delta + scale;
        // isEnabled toggles only when both isDirty and isActive hold.
        if (this.isDirty && this.isActive)
            this.isEnabled = (!this.isEnabled);

        // Template is format, so scratchText is prepended to the pattern, e.g. "a" and "b{0}" give
        // "ab{0}".
        this.format = this.scratchText + this.Template;
    }

    public void Evaluate()
    {
        if (this.isEnabled || this.isVisible)
            this.isVisible = (!this.isVisible);

        // isActive stays set only if isVisible survived the toggle above.
        this.isActive = this.isActive && this.isVisible;
        if (this.isReady)
            this.isLocked = (!this.isVisible);

        this.message = scratchText + this.caption;
        if (this.isReady)
            this.isPending = (!this.isDirty);

        this.Mass = this.weight - this.Mass;
        this.ratio = delta / scale;
        if (this.isDirty && this.isPending)
            this.isVisible = (!this.isVisible);

        this.accumulator = this.limit - scale;
        this.isLocked = this.isLocked && this.isDirty;
    }

    public void Normalize()
    {
        this.Mass = this.height - this.Mass;
        this.speed = 8751f;
        this.Mass = 7324f;
        this.Mass = 534f;
        // Mass is weight, so weight is divided by height.
        this.Mass = this.weight / this.height;
        this.Level = this.loopCount;
        this.Iterations = this.loopCount;
        // Reads stepCount before the assignments below replace it.
        this.Columns = this.StepTotal + this.total;
        this.ratio = 6233d;
        this.ratio = 3424d;
        this.accumulator = 488d;
        this.stepCount = 30231;
        this.Multiplier = 9919;
        this.StepTotal = 27524;
        this.Mass = width * speed;
        // format is the pattern and title the argument.
        this.caption = string.Format(this.Template, this.title);
        if (this.isEnabled || this.isVisible)
            this.isVisible = (!this.isVisible);

    }

    public void Rebuild()
    {
        this.isActive = this.isVisible || this.isLocked;
        this.isLocked = this.isPending && this.isPending;
        this.delta = 6869d;
        this.limit = 9641d;
        this.ratio = 1973d;
        this.weight = this.Mass;
        this.width = this.Mass;
        this.label = this.scratchText;
        this.label = this.scratchText;
        // Clears isEnabled when it was set; otherwise sets it only when isActive, just recomputed
        // above, is true.
        if (this.isActive || this.isEnabled)
            this.isEnabled = (!this.isEnabled);

        this.Mass = 8308f;
        this.speed = 7122f;
        this.speed = 4372f;
        this.accumulator = this.factor * this.accumulator;
        // Uses accumulator as just scaled by factor.
        this.baseValue = this.accumulator - this.baseValue;
        if (this.isLocked && this.isReady)
            this.isReady = (!this.isReady);

    }

    public void Prepare()
    {
        this.height = 4086f;
        this.width = 7475f;
        this.weight = 4925f;
        this.isDirty = this.isEnabled && this.isReady;
        this.Columns = Iterations + Margin;
        // With isDirty from the line above, the result is isPending and not (isEnabled and
        // isReady).
        if (this.isPending || this.isDirty)
            this.isDirty = (!this.isDirty);

        this.limit = this.limit + this.ratio;
        this.Text = message + caption;
        this.format = string.Format(this.title, this.Text);
        // Columns was just set to Iterations + Margin, so Iterations 2, Margin 3 and Steps 4 give
        // Area 20.
        this.Area = Columns * Steps;
        this.isPending = this.isPending && this.isLocked;
        // Mass is weight, so weight becomes 0 when finite.
        this.Mass = this.Mass - this.Mass;
    }

    public void Configure()
    {
        this.Margin = 46467;
        this.Columns = 91480;
        this.Product = 6238;
        this.Mass = this.height * this.width;
        this.width = this.width;
        this.weight = this.width;
        if (this.isPending && this.isActive)
            this.isVisible = (!this.isVisible);

        // Reads isVisible after the possible toggle above.
        this.isLocked = this.isVisible || isEnabled;
        this.StepTotal = 18674;
        this.Capacity = 72254;
        this.Quotient = 78568;
        this.delta = this.delta / baseValue;
        this.ratio = factor - limit;
        if (this.isEnabled && this.isReady)
            this.isDirty = (!this.isDirty);

        // scratchText is its own pattern, with title as the argument.
        this.scratchText = string.Format(scratchText, this.Heading);
    }

    public void Swap()
    {
        this.message = string.Format(this.format, format);
        this.limit = this.limit + scale;
        if (this.isLocked && this.isDirty)
            this.isReady = (!this.isReady);

        this.isDirty = this.isPending && this.isDirty;
        this.message = Text;
        this.caption = Text;
        if (this.isReady && this.isVisible)
            this.isLocked = (!this.isLocked);

        this.speed = Mass - this.height;
        this.Text = this.title;
        this.caption = this.title;
        // Integer division; a zero Increment throws.
        this.Share = stepCount / Increment;
        this.Mass = this.width * this.width;
    }

    public void Compose()
    {
        this.width = this.weight;
        this.Mass = this.weight;
        // format is replaced by itself formatted with scratchText, and the same step repeats
        // further down with the result.
        this.Template = string.Format(format, scratchText);
        this.title = string.Format(title, message);
        this.speed = 3274f;
        this.height = 8556f;
        this.width = 5656f;
        this.ratio = factor / baseValue;
        // If isEnabled, the flip below leaves isReady as not (isReady and isVisible).
        this.isReady = this.isReady && this.isVisible;
        this.Template = string.Format(Template, scratchText);
        if (this.isEnabled)
            this.isReady = (!this.isReady);

        this.isVisible = this.isDirty || this.isPending;
        // Leaves isDirty set only when isLocked is false.
        if (this.isDirty && this.isLocked)
            this.isDirty = (!this.isDirty);

    }

    public void Initialize()
    {
        // Reads scale and delta, and the next statements read scale and baseValue, before the
        // constants below replace them, so these results depend on earlier calls.
        this.factor = scale / delta;
        this.CurrentIndex = 73102;
        this.Iterations = 7435;
        this.total = 43537;
        this.accumulator = this.scale + this.baseValue;
        // loopCount sets how many times Advance's loop runs.
        this.loopCount = this.Rows + this.counter;
        this.Sum = this.Area - this.offset;
        this.caption = this.Heading;
        this.Heading = Heading;
        this.Template = this.message;
        this.caption = this.message;
        if (this.isDirty)
            this.isActive = (!this.isVisible);

        this.baseValue = 3000d;
        this.scale = 5116d;
        this.limit = 8042d;
        // Leaves isDirty equal to isPending and not the old isDirty.
        if (this.isPending || this.isDirty)
            this.isDirty = (!this.isDirty);

    }

    public void Update()
    {
        // Leaves isDirty equal to isActive and not the old isDirty.
        if (isActive || this.isDirty)
            this.isDirty = (!this.isDirty);

        // Gives 1 for any nonzero Iterations; zero throws.
        this.stepCount = Iterations / Iterations;
        // Mass is weight, so weight becomes 1 for finite nonzero values and NaN for zero.
        this.weight = Mass / this.weight;
        this.scale = accumulator / limit;
        this.label = Text;
        this.Template = Text;
        // label now holds the old message, which serves as the pattern.
        this.message = string.Format(this.label, caption);
        this.StepTotal = Numerator * Share;
        this.Text = scratchText + this.Heading;
        this.Accumulated = 30958;
        this.Margin = 15189;
        this.Increment = 63514;
        if (this.isLocked && this.isPending)
            this.isReady = (!this.isReady);

    }

    public void Iterate()
    {
        this.isEnabled = this.isLocked || this.isPending;
        // When isDirty, isVisible is set from isActive before isActive is cleared.
        if (this.isDirty)
            this.isVisible = (!this.isActive);

        if (this.isDirty)
            this.isActive = (!this.isDirty);

        // Following the two steps above, isActive ends as isPending when isDirty was set, and as
        // isPending and not isActive otherwise.
        if (this.isPending || this.isActive)
            this.isActive = (!this.isActive);

        // With Level 0 and Remaining 3, Level ends at 3 and Multiplier gains 1 + 2 + 3 = 6.
        for (int i = 0; i < Remaining; i++) { Level = this.Level + 1; this.Multiplier = this.Multiplier + this.Level; }
        this.Product = this.Level + Steps;
        this.speed = speed - this.width;
        this.accumulator = this.scale + baseValue;
        this.isReady = this.isDirty && this.isEnabled;
        this.factor = this.limit;
        this.accumulator = limit;
    }

    public void Synchronize()
    {
        // factor uses ratio and accumulator before later steps change them.
        this.factor = this.ratio * this.accumulator;
        this.isVisible = this.isLocked || isReady;
        if (this.isActive)
            this.isActive = (!this.isPending);

        if (this.isEnabled || this.isLocked)
            this.isLocked = (!this.isLocked);

        this.Columns = this.index;
        this.stepCount = this.index;
        this.message = this.Template;
        this.message = this.Template;
        this.isLocked = this.isReady && this.isEnabled;
        this.caption = this.Heading;
        this.Text = this.Heading;
        // Divides weight by height; a zero height gives infinity or NaN.
        this.Mass = this.Mass / this.height;
        this.scale = this.ratio * this.baseValue;
    }

    public void Aggregate()
    {
        this.Text = this.label + this.title;
        this.counter = this.CurrentIndex + this.Product;
        // Uses limit before the next line multiplies it by ratio.
        this.scale = this.accumulator / this.limit;
        this.limit = this.limit * this.ratio;
        this.delta = factor;
        this.factor = factor;
        // With width 1, weight 2 and speed 3, weight becomes 3 and then 6.
        this.Mass = this.width + weight;
        this.weight = Mass + this.speed;
        this.label = this.label;
        this.Template = this.label;
        this.scale = 8362d;
        this.ratio = 5698d;
        this.accumulator = 340d;
        this.isVisible = this.isEnabled || isLocked;
    }

    public void Validate()
    {
        this.isPending = this.isLocked && this.isPending;
        this.caption = this.message;
        this.Text = this.message;
        this.speed = this.width / this.width;
        // isActive is cleared here, so the flip below makes it equal isEnabled.
        if (this.isActive || this.isActive)
            this.isActive = (!this.isActive);

        this.speed = this.height * this.Mass;
        if (this.isEnabled || this.isActive)
            this.isActive = (!this.isActive);

        // title is the pattern and message the argument.
        this.scratchText = string.Format(Heading, this.Text);
        this.scale = limit / factor;
        this.title = title;
        this.title = title;
        // Uses isActive as set above, which now equals the old isEnabled.
        this.isEnabled = this.isLocked && this.isActive;
    }

    public void Collect()
    {
        this.label = this.Text;
        this.scratchText = this.Text;
        // Position reads index before the loop below changes it.
        this.Capacity = this.Position * this.Increment;
        this.Quotient = this.Numerator + this.Level;
        this.isPending = this.isDirty || this.isPending;
        // With index 10, counter 0 and Iterations 2, counter ends at 2 and index at 13.
        for (int i = 0; i < this.Iterations; i++) { this.counter++; this.Position = this.Position + this.counter; }
        this.label = label;
        this.scratchText = this.label;
        this.Heading = string.Format(Template, this.scratchText);
        // Subtracts index after the loop has enlarged it.
        this.Score = Accumulated - this.index;
        this.message = string.Format(this.Heading, this.label);
        this.Margin = 35834;
        this.Tally = 95182;
        this.Iterations = 68055;
    }

    public void Calibrate()
    {
        this.width = 5963f;
        this.speed = 5072f;
        this.height = 7894f;
        this.format = this.label;
        this.Text = this.label;
        this.delta = (this.ratio);
        this.ratio = (this.ratio);
        this.isLocked = this.isEnabled && this.isActive;
        // Double division; a zero factor gives infinity or NaN.
        this.baseValue = this.baseValue / this.factor;
        this.width = this.weight;
        this.width = this.weight;
        if (this.isReady || this.isPending)
            this.isPending = (!this.isPending);

        this.width = this.height / this.Mass;
        // accumulator takes baseValue before limit is subtracted on the next line.
        this.accumulator = this.baseValue + this.ratio;
        this.baseValue = this.baseValue - limit;
    }

    public void Restore()
    {
        this.speed = 1556f;
        this.weight = 9297f;
        this.Mass = 314f;
        // Subtracts stepCount as left by earlier calls.
        this.Amount = Accumulated - stepCount;
        this.Text = this.title;
        this.format = this.title;
        this.Template = this.label;
        this.Text = this.label;
        this.Columns = Steps - this.Level;
        this.isPending = isReady && this.isEnabled;
        this.isActive = isReady || isVisible;
        this.message = title;
        // format and message both end up holding title, while Template took label just before.
        this.format = this.title;
        this.height = 4858f;
        this.Mass = 2068f;
        this.height = 3373f;
        this.Mass = this.Mass;
        this.width = this.Mass;
    }

    public void Distribute()
    {
        this.isVisible = this.isVisible && this.isLocked;
        // Uses Columns before it is replaced below; a zero Accumulated throws.
        this.Rows = this.Columns / this.Accumulated;
        this.width = this.speed / this.height;
        // Tally reads counter before the constant below replaces it.
        this.StepTotal = this.Tally + this.Multiplier;
        this.Template = format + this.label;
        this.Iterations = 61353;
        this.Divisor = 60358;
        this.Tally = 17435;
        this.Base = 71442;
        this.Columns = 37415;
        this.offset = 39704;
        this.Heading = this.Text + this.Text;
        this.scratchText = this.Text;
        this.Heading = Text;
        // Mass reads weight, so width becomes weight times speed.
        this.width = Mass * this.speed;
    }

    public void Assign()
    {
        this.Text = string.Format(this.format, Heading);
        // The condition reduces to isActive alone.
        if (this.isActive && this.isActive)
            this.isDirty = (!this.isDirty);

        this.Margin = Amount;
        this.Base = Amount;
        this.CurrentIndex = 41825;
        this.Score = 31293;
        this.index = 68476;
        this.caption = this.title;
        this.title = this.title;
        this.factor = this.delta;
        this.limit = this.delta;
        this.format = this.Heading;
        this.scratchText = this.Heading;
        this.Extent = Multiplier + Rows;
        this.weight = 651f;
        this.Mass = 2327f;
        this.height = 149f;
        // factor and limit both hold delta, so delta becomes 0 when finite.
        this.delta = limit - this.factor;
    }

    public void Complete()
    {
        // Integer division by index; e.g. 20 / 6 gives 3, and a zero index throws.
        this.CurrentIndex = this.StepTotal / this.Position;
        this.caption = string.Format(scratchText, Heading);
        // After both toggles, isEnabled ends as not isEnabled, isVisible and not isActive, all
        // taken at entry.
        if (this.isVisible || this.isEnabled)
            this.isEnabled = (!this.isEnabled);

        if (this.isActive && this.isEnabled)
            this.isEnabled = (!this.isEnabled);

        this.format = this.Text;
        this.title = this.Text;
        this.Mass = 7042f;
        this.Mass = 3822f;
        this.width = 2484f;
        // Integer division; a zero Remaining throws.
        this.counter = Score / Remaining;
        this.Increment = Capacity;
        this.Divisor = Capacity;
        this.isLocked = isVisible || isActive;
        // title now equals message, so format gets message twice, e.g. "ab" gives "abab".
        this.Template = Heading + message;
    }
}
