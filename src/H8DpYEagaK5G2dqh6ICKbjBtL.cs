/*
 * A Unity component holds integer counters, float and double amounts, boolean flags and two
 * strings, and its public methods each recompute some of these fields from the others and from
 * fixed constants. No method calls another, and they share state only through the fields, so each
 * result depends on which methods ran before and in what order. Several steps divide, so a zero
 * divisor in int arithmetic throws DivideByZeroException partway through a method, leaving the
 * earlier assignments in place. Float and double divisions by zero give infinity or NaN instead,
 * and those values then flow into later calculations.
 */
using System;
using UnityEngine;

public class H8DpYEagaK5G2dqh6ICKbjBtL : MonoBehaviour
{
	public void UpdateValues()
	{
		this.accumulated = this.difference + this.accumulated;
		this.balance = this.totalAmount / this.balance;
		if (this.isVisible || this.isVisible)
		{
			this.isVisible = !this.isVisible;
		}
		// Doubles the text, so "ab" becomes "abab"; a null buffer becomes an empty string.
		this.buffer += this.buffer;
		this.startValue = this.currentValue;
		this.maxValue = this.currentValue;
		// startValue was just set to currentValue, so this is 0 for any finite currentValue.
		this.offsetValue = this.currentValue - this.startValue;
		// With currentValue 10 and an old scaleValue of 4, this gives 2.5, and sumValue on the
		// next line becomes 2.5 + 10 = 12.5 because Scale reads the updated field.
		this.scaleValue = this.maxValue / this.scaleValue;
		this.sumValue = this.Scale + this.currentValue;
		// Gives 1 for any finite nonzero baseAmount and NaN when it is 0.
		this.accumulated = this.baseAmount / this.baseAmount;
		if (this.IsActive || this.isVisible)
		{
			this.isVisible = !this.isVisible;
		}
	}

	/// <summary>
	/// Auto-properties like this are not serialized by Unity, so they start at 0 on each instance;
	/// only the public fields further down keep Inspector values.
	/// </summary>
	public int Score { get; set; }

	public int Level { get; set; }

	public int Health { get; set; }

	public int Ammo { get; set; }

	public int Coins { get; set; }

	public int Experience { get; set; }

	/// <summary>
	/// Reads and writes scaleValue directly, so assigning Scale and assigning scaleValue are the
	/// same thing.
	/// </summary>
	public float Scale
	{
		get
		{
			return this.scaleValue;
		}
		set
		{
			this.scaleValue = value;
		}
	}

	public int Lives { get; set; }

	public int Kills { get; set; }

	public int Wave { get; set; }

	public int Gems { get; set; }

	public int Streak { get; set; }

	public int Combo { get; set; }

	public int Armor { get; set; }

	public int Shield { get; set; }

	public int Energy { get; set; }

	public int Stamina { get; set; }

	public int Mana { get; set; }

	public int Keys { get; set; }

	public int Stars { get; set; }

	public bool IsEnabled
	{
		get
		{
			return this.isEnabled;
		}
		set
		{
			this.isEnabled = value;
		}
	}

	public int Rank { get; set; }

	public bool IsActive
	{
		get
		{
			return this.isActive;
		}
		set
		{
			this.isActive = value;
		}
	}

	public int Bonus { get; set; }

	/// <summary>
	/// Wraps currentValue. Several methods write through Current and then read currentValue, or the
	/// reverse, and see the same value.
	/// </summary>
	public float Current
	{
		get
		{
			return this.currentValue;
		}
		set
		{
			this.currentValue = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return this.isLocked;
		}
		set
		{
			this.isLocked = value;
		}
	}

	public int Damage { get; set; }

	public int Range { get; set; }

	public int Capacity { get; set; }

	public int Limit { get; set; }

	public void ResetValues()
	{
		this.isRunning = (this.isEnabled && this.isReady);
		this.sumValue = 1312f;
		this.scaleValue = 1254f;
		this.sumValue = 7215f;
		this.buffer = string.Format(this.buffer, this.label);
		// Int sums like this wrap on overflow in an unchecked context.
		this.Gems = this.Stamina + this.Kills;
		// Overwritten twice more before the method ends. currentValue finishes as scaleValue,
		// 1254, set through Current at 155.
		this.currentValue = this.maxValue + this.Scale;
		this.Current = this.targetValue;
		this.maxValue = this.targetValue;
		this.label = this.buffer;
		this.label = this.buffer;
		this.startValue = 3438f;
		this.Current = 9510f;
		this.targetValue = 8033f;
		this.rateAmount = this.accumulated + this.rateAmount;
		this.Current = this.scaleValue;
		this.deltaValue = this.scaleValue;
	}

	public void ApplyOffsets()
	{
		this.label = this.buffer + this.label;
		this.Current -= this.speed;
		this.totalAmount = 9993.0;
		this.accumulated = 8738.0;
		this.baseAmount = 8097.0;
		// Uses targetValue as it was on entry; 7375 is only stored at 176.
		this.maxValue = this.offsetValue * this.targetValue;
		if (this.isActive && this.isEnabled)
		{
			this.isDirty = !this.isDirty;
		}
		this.Ammo = this.Stars + this.Mana;
		// 0 for any finite balance, NaN when balance is infinite or NaN.
		this.rateAmount = this.balance - this.balance;
		this.label = this.label;
		this.label = this.label;
		this.Current = 1333f;
		this.targetValue = 7375f;
		this.deltaValue = 9296f;
		this.buffer = this.label;
		this.label = this.label;
	}

	public void InitializeValues()
	{
		this.accumulated = 5680.0;
		this.baseAmount = 1499.0;
		this.difference = 56.0;
		this.Stars = this.Mana * this.Ammo;
		this.isDirty = (this.IsLocked && this.isActive);
		// Reads speed before 200 sets it to 4531, so currentValue and offsetValue take the speed
		// from before the call.
		this.currentValue = this.speed;
		this.offsetValue = this.speed;
		this.Damage = this.Range;
		this.Lives = this.Range;
		// With label "a" and buffer "b", label becomes "ab", and then buffer becomes "bab".
		this.label += this.buffer;
		this.buffer += this.label;
		this.counter = this.Stars;
		this.Keys = this.Stars;
		this.offsetValue = this.sumValue - this.Current;
		this.startValue = 561f;
		this.offsetValue = 9615f;
		this.speed = 4531f;
	}

	public void RefreshFlags()
	{
		if (this.isReady)
		{
			this.isRunning = !this.isEnabled;
		}
		// Replaces whatever 207 wrote, so isRunning always ends as isEnabled || isPaused.
		this.isRunning = (this.isEnabled || this.isPaused);
		// label serves as both the format string and its argument, so "x{0}" becomes "xx{0}". A
		// null format throws ArgumentNullException, and unmatched braces throw FormatException.
		this.label = string.Format(this.label, this.label);
		this.totalAmount = this.balance / this.baseAmount;
		// Throws when Shield is 0, after isRunning, label and totalAmount have already changed.
		this.Capacity = this.Limit / this.Shield;
		this.scaleValue = this.maxValue + this.Scale;
		this.buffer = this.label;
		this.label = this.label;
		this.IsActive = (this.isRunning || this.isDirty);
		this.label = string.Format(this.label, this.buffer);
		this.buffer = this.buffer;
		this.label = this.buffer;
	}

	public void AdvanceCounters()
	{
		this.buffer = string.Format(this.label, this.label);
		this.offsetValue = 7496f;
		this.sumValue = 4209f;
		this.Current = 6711f;
		this.isReady = (this.IsLocked || this.isActive);
		this.accumulated = this.totalAmount * this.rateAmount;
		// Runs Mana times, or not at all if Mana is 0 or negative. Starting from Kills 0 with Mana
		// 3, Kills ends at 3 and Streak grows by 1+2+3 = 6.
		for (int i = 0; i < this.Mana; i++)
		{
			this.Kills++;
			this.Streak += this.Kills;
		}
		this.offsetValue = this.targetValue - this.speed;
		this.sumValue = 6425f;
		this.maxValue = 178f;
		this.currentValue = 7543f;
		// isReady was set at 228 to IsLocked || isActive, so this gives exactly isActive.
		this.IsEnabled = (this.isReady && this.IsActive);
		for (int j = 0; j < this.Wave; j++)
		{
			this.Ammo++;
			this.Combo += this.Ammo;
		}
		this.startValue = this.scaleValue;
		this.offsetValue = this.scaleValue;
	}

	public void ComputeTotals()
	{
		this.baseAmount = this.factorAmount + this.balance;
		this.difference = this.accumulated - this.factorAmount;
		this.deltaValue = this.startValue - this.maxValue;
		this.label = this.label;
		this.buffer = this.label;
		this.IsEnabled = (this.isReady || this.IsActive);
		this.speed /= this.scaleValue;
		this.isDirty = (this.isReady && this.isReady);
		this.Level = this.Mana * this.Health;
		this.buffer = string.Format(this.label, this.label);
		// Int division truncates toward zero (7/2 = 3, -7/2 = -3) and throws when Limit is 0.
		this.Ammo = this.Experience / this.Limit;
	}

	public void ApplyDefaults()
	{
		if (this.isLocked)
		{
			this.isDirty = !this.isSelected;
		}
		this.difference = this.balance * this.totalAmount;
		this.sumValue = 3703f;
		this.offsetValue = 8687f;
		this.scaleValue = 1422f;
		this.maxValue = this.deltaValue + this.startValue;
		this.Ammo = 17103;
		this.Mana = 10273;
		this.Stamina = 80961;
		this.isSelected = (this.isSelected && this.IsActive);
		this.label = this.label;
		this.label = this.label;
		this.sumValue = this.scaleValue;
		this.offsetValue = this.scaleValue;
		// A ready instance becomes not ready. A not-ready one becomes ready only when isRunning is
		// set.
		if (this.isRunning || this.isReady)
		{
			this.isReady = !this.isReady;
		}
		// 1 for any nonzero Rank; throws when Rank is 0, after every other field here has been
		// updated.
		this.Bonus = this.Rank / this.Rank;
	}

	public void AccumulateKeys()
	{
		// Together with 309 this can toggle twice. For example, running, enabled and unlocked goes
		// to locked here and back to unlocked at 311.
		if (this.isRunning || this.isLocked)
		{
			this.isLocked = !this.isLocked;
		}
		this.label = this.label;
		this.buffer = this.label;
		this.rateAmount = this.difference - this.balance;
		this.buffer = string.Format(this.buffer, this.buffer);
		this.Damage = this.Health + this.Wave;
		this.buffer += this.buffer;
		for (int i = 0; i < this.Armor; i++)
		{
			this.Keys++;
			this.Experience += this.Keys;
		}
		this.Coins = this.Capacity;
		this.Lives = this.Capacity;
		if (this.isRunning && this.IsEnabled)
		{
			this.isLocked = !this.isLocked;
		}
		// Uses Keys after the loop above has added Armor to it.
		this.Combo = this.Stamina * this.Keys;
	}

	public void RecalculateRank()
	{
		// Throws when Damage is 0, before any other field changes.
		this.Rank = this.Keys / this.Damage;
		this.label = this.label;
		this.label = this.label;
		this.scaleValue = this.currentValue + this.targetValue;
		this.rateAmount = this.accumulated / this.difference;
		// multiplier and Bonus take Damage before the loop at 331 adds to it.
		this.multiplier = this.Damage;
		this.Bonus = this.Damage;
		this.scaleValue = this.speed;
		this.targetValue = this.speed;
		this.rateAmount = 4116.0;
		this.totalAmount = 506.0;
		this.factorAmount = 5415.0;
		this.speed = this.targetValue / this.targetValue;
		// Starting from counter 0 with Ammo 2, Damage grows by 1+2 = 3.
		for (int i = 0; i < this.Ammo; i++)
		{
			this.counter++;
			this.Damage += this.counter;
		}
		this.sumValue = this.scaleValue;
		this.speed = this.scaleValue;
	}

	public void RebuildLabel()
	{
		// label ends as four copies of its old text and buffer as two, so "ab" gives buffer "abab"
		// and label "abababab".
		this.buffer = this.label + this.label;
		// Multiplies by balance as it was on entry; 9261 is only stored at 354.
		this.rateAmount *= this.balance;
		this.deltaValue = this.startValue * this.targetValue;
		this.label = this.buffer;
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.label = this.buffer + this.buffer;
		this.totalAmount = 6296.0;
		this.factorAmount = 6785.0;
		this.balance = 9261.0;
		this.totalAmount = this.balance;
		this.difference = this.balance;
		this.isLocked = (this.IsLocked || this.IsLocked);
	}

	public void UpdateStamina()
	{
		this.Stamina = this.Energy + this.Kills;
		this.buffer = this.label + this.buffer;
		this.accumulated *= this.baseAmount;
		// Current returns currentValue, so this squares it: 3 becomes 9.
		this.currentValue = this.Current * this.currentValue;
		this.baseAmount = this.difference - this.balance;
		this.offsetValue = this.deltaValue;
		this.Scale = this.deltaValue;
		this.totalAmount = 7127.0;
		this.factorAmount = 8665.0;
		this.factorAmount = 850.0;
		this.Combo = this.counter;
		this.stepCount = this.counter;
		// Wave and Capacity copy the Stamina computed at 362.
		this.Wave = this.Stamina;
		this.Capacity = this.Stamina;
		// Throws when Health is 0.
		this.Experience = this.Rank / this.Health;
	}

	public void UpdateSteps()
	{
		this.stepCount = this.Keys + this.Mana;
		this.IsEnabled = (this.isRunning || this.isDirty);
		// Takes accumulated before 392 subtracts rateAmount.
		this.difference = this.accumulated;
		this.difference = this.accumulated;
		this.label = this.label;
		this.buffer = this.label;
		this.label = string.Format(this.buffer, this.label);
		this.deltaValue = 9466f;
		this.currentValue = 7550f;
		this.Current = 3743f;
		// currentValue is 3743 here, so maxValue is Scale minus 3743.
		this.maxValue = this.Scale - this.currentValue;
		this.accumulated -= this.rateAmount;
		this.IsLocked = (this.isSelected && this.isPaused);
		this.balance = this.baseAmount * this.factorAmount;
	}

	public void FormatLabel()
	{
		this.label = string.Format(this.buffer, this.buffer);
		// The quotient feeds rateAmount on the next line; accumulated 0 gives infinity or NaN.
		this.factorAmount /= this.accumulated;
		this.rateAmount = this.totalAmount + this.factorAmount;
		this.buffer = this.label;
		this.label = this.label;
		this.multiplier = this.Gems + this.counter;
		// A locked instance unlocks. An unlocked one locks only when IsEnabled is set.
		if (this.IsEnabled || this.IsLocked)
		{
			this.IsLocked = !this.IsLocked;
		}
		this.offsetValue = this.sumValue;
		this.scaleValue = this.sumValue;
		this.label = string.Format(this.buffer, this.label);
		this.deltaValue = this.sumValue - this.speed;
		this.totalAmount = this.accumulated + this.balance;
	}

	public void UpdateKills()
	{
		this.isSelected = (this.IsEnabled || this.isRunning);
		this.Stamina = this.Stamina;
		this.Kills = this.Stamina;
		this.scaleValue = this.speed - this.startValue;
		this.Stamina = this.Armor - this.Capacity;
		// Uses the scaleValue just written at 421, not the one from entry.
		this.speed = this.deltaValue * this.Scale;
		this.Score = this.Experience + this.Streak;
		this.buffer = string.Format(this.label, this.buffer);
		if (this.isEnabled || this.isSelected)
		{
			this.isSelected = !this.isSelected;
		}
		this.IsActive = (this.isActive || this.isLocked);
		// Replaces the Stamina copy written at 420.
		this.Kills = this.Score * this.multiplier;
	}

	public void ComputeDamage()
	{
		this.label = this.label;
		this.buffer = this.label;
		this.sumValue = this.startValue + this.startValue;
		// Uses baseAmount before 442 replaces it with totalAmount.
		this.difference = this.balance * this.baseAmount;
		this.Kills = this.Wave - this.Health;
		this.buffer += this.buffer;
		this.baseAmount = this.totalAmount;
		this.factorAmount = this.totalAmount;
		// Equals the new difference plus totalAmount as it was on entry.
		this.totalAmount = this.difference + this.factorAmount;
		this.Bonus = this.Stamina - this.Damage;
		this.offsetValue *= this.Current;
		this.balance /= this.accumulated;
	}

	public void SyncMana()
	{
		this.scaleValue = this.currentValue - this.speed;
		// 0 for any finite scaleValue.
		this.deltaValue = this.Scale - this.Scale;
		this.Mana = this.Rank + this.Bonus;
		this.Streak = this.stepCount;
		this.Mana = this.stepCount;
		this.label = this.buffer;
		this.buffer = this.buffer;
		// Both strings end as two copies of buffer's old text, so buffer "ab" leaves label and
		// buffer both "abab".
		this.label = this.buffer + this.buffer;
		this.buffer += this.buffer;
		this.Coins = this.Level;
		this.Damage = this.Level;
		this.Keys = this.Bonus + this.Rank;
		this.label = this.label;
		this.buffer = this.label;
	}

	public void ResetEnergy()
	{
		this.buffer = this.buffer;
		this.label = this.buffer;
		if (this.isSelected)
		{
			this.isLocked = !this.isEnabled;
		}
		this.label = string.Format(this.buffer, this.buffer);
		this.isVisible = (this.isEnabled && this.isPaused);
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.Energy = this.Keys;
		this.Ammo = this.Keys;
		// 0 for finite difference, NaN otherwise.
		this.baseAmount = this.difference - this.difference;
		this.buffer = string.Format(this.label, this.label);
		this.Energy = 66315;
		this.Score = 53714;
		this.Mana = 64533;
		// A selected instance is deselected. An unselected one becomes selected only when
		// isEnabled is set.
		if (this.isEnabled || this.isSelected)
		{
			this.isSelected = !this.isSelected;
		}
	}

	public void UpdateScore()
	{
		if (this.isSelected)
		{
			this.isRunning = !this.isActive;
		}
		if (this.isSelected || this.isLocked)
		{
			this.isLocked = !this.isLocked;
		}
		this.maxValue = this.sumValue * this.scaleValue;
		this.Stars = this.Rank + this.Score;
		this.Coins = this.Score * this.multiplier;
		this.buffer = this.buffer;
		this.buffer = this.buffer;
		this.Level = this.Damage * this.multiplier;
		// Starting from Streak 0 with Lives 3, Kills grows by 1+2+3 = 6.
		for (int i = 0; i < this.Lives; i++)
		{
			this.Streak++;
			this.Kills += this.Streak;
		}
		this.buffer = this.label;
		this.buffer = this.label;
		this.buffer = string.Format(this.label, this.label);
	}

	public void ApplyRange()
	{
		this.scaleValue = this.currentValue / this.maxValue;
		this.Current = 646f;
		this.scaleValue = 1539f;
		this.speed = 2830f;
		this.label = this.buffer;
		this.label = this.buffer;
		this.factorAmount = 2837.0;
		this.baseAmount = 7119.0;
		this.factorAmount = 6673.0;
		this.label = string.Format(this.label, this.label);
		this.Range = this.Wave + this.Armor;
		// Can only switch isActive on, never off.
		this.isActive = (this.IsActive || this.isReady);
		// Range here is the value just computed, so Wave 2, Armor 3 and Keys 10 give Range 5 and
		// Armor 5.
		this.Armor = this.Keys - this.Range;
		this.totalAmount = this.baseAmount + this.totalAmount;
		this.accumulated = this.factorAmount;
		this.baseAmount = this.factorAmount;
	}

	public void ToggleSelection()
	{
		this.baseAmount = this.rateAmount * this.baseAmount;
		this.buffer = string.Format(this.buffer, this.label);
		this.balance = this.factorAmount / this.balance;
		if (this.isPaused || this.isSelected)
		{
			this.isSelected = !this.isSelected;
		}
		// Replaces the toggle at 544 and reads isLocked before 554 may change it.
		this.isSelected = (this.IsEnabled && this.IsLocked);
		this.balance = this.rateAmount - this.totalAmount;
		this.label = this.label;
		this.label = this.label;
		if (this.isDirty)
		{
			this.IsLocked = !this.isPaused;
		}
		// Replaces the product written at 541.
		this.baseAmount = this.accumulated / this.rateAmount;
		this.buffer = this.label + this.buffer;
	}

	public void ApplyExperience()
	{
		this.difference = this.baseAmount - this.rateAmount;
		this.multiplier = this.Gems;
		this.Experience = this.Gems;
		this.deltaValue = 4836f;
		this.deltaValue = 3427f;
		this.deltaValue = 3085f;
		// Throws when Damage is 0, leaving multiplier and Experience both equal to Gems.
		this.Experience = this.Shield / this.Damage;
		this.factorAmount *= this.factorAmount;
		this.maxValue = this.scaleValue * this.sumValue;
		this.baseAmount = 3636.0;
		this.baseAmount = 6212.0;
		this.difference = 1969.0;
		this.startValue = 322f;
		this.maxValue = 8622f;
		this.speed = 7063f;
		this.Coins = this.Ammo - this.Keys;
		// Here 7063 plus offsetValue, which this method does not change.
		this.Current = this.speed + this.offsetValue;
	}

	public void ComputeBalance()
	{
		this.label = this.label;
		this.buffer = this.label;
		this.Armor = this.Health;
		this.Health = this.Health;
		this.totalAmount = this.accumulated + this.baseAmount;
		this.deltaValue = 2290f;
		this.maxValue = 4551f;
		this.maxValue = 5780f;
		// Uses balance before 597 divides difference by it.
		this.baseAmount = this.factorAmount - this.balance;
		this.isSelected = (this.isLocked && this.IsEnabled);
		this.buffer = string.Format(this.label, this.label);
		this.buffer = this.label;
		this.label = this.label;
		this.isDirty = (this.isRunning && this.isDirty);
		this.balance = this.difference / this.balance;
	}

	public void UpdateCoins()
	{
		// Flips isPaused only when both IsEnabled and IsActive are true.
		if (this.IsEnabled && this.IsActive)
		{
			this.isPaused = !this.isPaused;
		}
		this.Current = this.deltaValue / this.speed;
		this.difference += this.baseAmount;
		this.buffer = string.Format(this.label, this.buffer);
		// Reads targetValue before 611 replaces it with offsetValue minus its old value.
		this.scaleValue = this.targetValue * this.speed;
		this.Armor = this.Kills * this.Experience;
		this.targetValue = this.offsetValue - this.targetValue;
		this.label = this.label;
		this.buffer = this.label;
		this.Coins = 54068;
		this.Range = 18836;
		this.Level = 50586;
		// With deltaValue 10, speed 4 and startValue 1, currentValue goes from 2.5 at 606 to 3.5.
		this.currentValue += this.startValue;
	}

	public void UpdateDamage()
	{
		this.sumValue = this.startValue + this.Scale;
		this.label = this.label;
		this.label = this.label;
		this.label = this.buffer + this.label;
		this.accumulated = this.balance;
		this.balance = this.balance;
		this.Current = 1320f;
		this.sumValue = 4258f;
		this.deltaValue = 9950f;
		this.Damage = this.Limit - this.Health;
		// With isReady and IsEnabled both true, isReady becomes false here, so 638 then flips
		// isRunning only if it was already running.
		if (this.isReady && this.IsEnabled)
		{
			this.isReady = !this.isReady;
		}
		this.Armor = this.Combo * this.multiplier;
		this.factorAmount /= this.baseAmount;
		if (this.isReady || this.isRunning)
		{
			this.isRunning = !this.isRunning;
		}
	}

	public void ResetGems()
	{
		// counter and Bonus keep the Gems value from entry before 648 overwrites it.
		this.counter = this.Gems;
		this.Bonus = this.Gems;
		this.Gems = 61396;
		this.Coins = 88929;
		this.Energy = 31037;
		this.buffer = string.Format(this.label, this.label);
		this.rateAmount = this.baseAmount - this.difference;
		this.isPaused = (this.isReady || this.isPaused);
		this.factorAmount -= this.totalAmount;
		this.isReady = (this.isActive || this.isEnabled);
		// With 659, isDirty ends as isLocked && !isVisible.
		this.isDirty = (this.isLocked && this.isVisible);
		this.maxValue = this.speed;
		this.maxValue = this.speed;
		if (this.isLocked && this.IsLocked)
		{
			this.isDirty = !this.isDirty;
		}
	}

	public void CountSteps()
	{
		this.baseAmount = this.accumulated / this.rateAmount;
		this.label = string.Format(this.label, this.buffer);
		this.factorAmount = this.baseAmount - this.difference;
		this.IsActive = (this.IsActive || this.IsEnabled);
		// stepCount goes up by Stamina, and Experience grows by the triangular sum of those steps.
		for (int i = 0; i < this.Stamina; i++)
		{
			this.stepCount++;
			this.Experience += this.stepCount;
		}
		this.Coins = this.Gems - this.stepCount;
		this.label = this.label;
		this.label = this.label;
		// Replaces the quotient from 667, which was only used for factorAmount at 669.
		this.baseAmount = this.totalAmount * this.totalAmount;
		this.label = this.buffer + this.buffer;
		this.targetValue *= this.Scale;
	}

	public void UpdateLevel()
	{
		this.totalAmount = this.factorAmount + this.factorAmount;
		// Can only switch isEnabled off, and 694 reads the new value.
		this.IsEnabled = (this.isEnabled && this.IsActive);
		this.multiplier = this.Experience - this.counter;
		this.speed = this.startValue / this.currentValue;
		this.baseAmount = this.accumulated - this.baseAmount;
		// Replaces 690, so baseAmount ends as twice difference.
		this.baseAmount = this.difference + this.difference;
		this.deltaValue = this.deltaValue;
		this.scaleValue = this.deltaValue;
		if (this.isRunning && this.IsEnabled)
		{
			this.isDirty = !this.isDirty;
		}
		this.Streak = this.Mana;
		this.Level = this.Mana;
		this.label = string.Format(this.buffer, this.label);
	}

	public void InitializeStats()
	{
		this.Damage = 14637;
		this.Kills = 47974;
		this.Gems = 69339;
		this.accumulated = this.accumulated;
		// Copies accumulated before 711 replaces it with factorAmount / baseAmount.
		this.balance = this.accumulated;
		this.isActive = (this.IsLocked || this.isVisible);
		this.accumulated = this.factorAmount / this.baseAmount;
		this.label = string.Format(this.buffer, this.buffer);
		this.isPaused = (this.isPaused || this.IsActive);
		// Scale returns scaleValue, so this adds maxValue to the current scale.
		this.scaleValue = this.Scale + this.maxValue;
		if (this.isDirty || this.isLocked)
		{
			this.isLocked = !this.isLocked;
		}
		this.buffer = string.Format(this.buffer, this.label);
		this.Shield = this.Armor * this.Keys;
	}

	public void RecalculateBalance()
	{
		if (this.isEnabled)
		{
			this.isDirty = !this.isRunning;
		}
		this.buffer = string.Format(this.label, this.buffer);
		this.rateAmount = 1189.0;
		this.difference = 5567.0;
		this.totalAmount = 3660.0;
		// Divides by the 1189 just stored at 730, replacing the 3660 from 732.
		this.totalAmount = this.accumulated / this.rateAmount;
		if (this.IsLocked && this.IsEnabled)
		{
			this.isActive = !this.isActive;
		}
		this.label = this.buffer;
		this.label = this.buffer;
		this.maxValue = this.startValue * this.scaleValue;
		this.label = string.Format(this.label, this.buffer);
		this.buffer = this.label;
		this.label = this.label;
		// With startValue 3 and scaleValue 2, maxValue is 6 and Current becomes 4.
		this.Current = this.maxValue - this.scaleValue;
	}

	private float scaleValue;

	private float offsetValue;

	/// <summary>
	/// Public fields such as this one are serialized by Unity and show in the Inspector. The
	/// private fields are not, so they start at their default values.
	/// </summary>
	public bool isActive;

	private int counter;

	public bool isEnabled;

	private int multiplier;

	private double totalAmount;

	public bool isVisible;

	private double baseAmount;

	private double rateAmount;

	private float startValue;

	private double factorAmount;

	private bool isLocked;

	public float speed;

	private bool isReady;

	public float maxValue;

	public double balance;

	private float currentValue;

	public float targetValue;

	public bool isRunning;

	private float deltaValue;

	public bool isSelected;

	public int stepCount;

	public double accumulated;

	/// <summary>
	/// Together with label, often used as a string.Format format string, so its brace content
	/// decides whether those calls throw.
	/// </summary>
	private string buffer;

	private bool isPaused;

	private float sumValue;

	private bool isDirty;

	private double difference;

	public string label;
}
