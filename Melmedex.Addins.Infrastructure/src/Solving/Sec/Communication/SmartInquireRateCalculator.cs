namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	using System;

  /// <summary>
  /// Internally manages and calculates the rate at which the channel should inquire for packages.
  /// </summary>
  internal class SmartInquireRateCalculator
  {
    private readonly object classLock = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartInquireRateCalculator"/> class. 
    /// Creates an object with a default starting point for its state.
    /// </summary>
    internal SmartInquireRateCalculator()
      : this(SmartInquireTier.Two)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartInquireRateCalculator"/> class. Creates an object
    /// by specifying the initial tier.
    /// </summary>
    /// <param name="initialTier">The initial tier to use.</param>
    internal SmartInquireRateCalculator(SmartInquireTier initialTier)
    {
      // Starts at Tier Two (300 seconds, escalating after 6 empty passes) unless a tier is given.
      this.currentInquireTier = initialTier;
      this.currentEscalateValue = GetEscalateFactorForTier(initialTier);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartInquireRateCalculator"/> class. Used to test-seed this
    /// object for testing purposes.
    /// </summary>
    /// <param name="initialTier">The initial tier to seed this object with.</param>
    /// <param name="initialEscalateCounter">The initial escalation counter value to seed this object with.</param>
    /// <exception cref="ArgumentException">If the arguments cause the object to be created with an open state.  This can
    /// lead to invalid internal states for the class.</exception>
    protected SmartInquireRateCalculator(SmartInquireTier initialTier, int initialEscalateCounter)
    {
      // The counter must lie in [0, escalate value) for the tier. For Tier Four, whose value is
      // -1, every counter fails the second check, so that tier cannot be seeded here.
      if (initialEscalateCounter < 0)
      {
        throw new ArgumentException("initialEscalateCounter must be greater than or equal to zero");
      }

      this.currentInquireTier = initialTier;
      this.currentEscalateValue = GetEscalateFactorForTier(initialTier);
      this.escalateCounter = initialEscalateCounter;

      if (initialEscalateCounter >= this.currentEscalateValue)
      {
        throw new ArgumentException("Invalid value of initialEscalateCounter for the current tier");
      }
    }
    
    /// <summary>
    /// Gets the smart poll frequency, calculated from the current escalation value and the most recently found inquire file.
    /// </summary>
    internal int SmartPollFrequency
    {
      get
      {
        lock (this.classLock)
        {
          // Seconds between inquiries: One 30, Two 300, Three 3600, Four 86400.
          return GetPollFrequencyForTier(this.currentInquireTier);
        }
      }
    }

    /// <summary>
    /// Gets the current <see cref="SmartInquireTier"/>.
    /// </summary>
    internal SmartInquireTier CurrentInquireTier
    {
      get
      {
        lock (this.classLock)
        {
          return this.currentInquireTier;
        }
      }
    }

    private SmartInquireTier currentInquireTier;
    private int currentEscalateValue;
    private int escalateCounter;

    /// <summary>
    /// Internal read-only accessor for the escalate counter value.
    /// </summary>
    internal int EscalateCounter
    {
      get
      {
        lock (this.classLock)
        {
          return this.escalateCounter;
        }
      }
    }

    /// <summary>
    /// When there is a NO data found in the file, then we need to update our internal state causing
    /// the smart poll to escalate its tier.  Escalation only occurs when the tier has an approriate
    /// escalate value defined, and is triggered when the escalateCounter equals or exceeds the escalate 
    /// value for the tier.
    /// </summary>
    internal void NoNewDataFound()
    {
        lock (this.classLock)
        {
            // If we have escalate value of -1, no need to account new file as escalate is disable here
            if (this.currentEscalateValue >= 0)
            {
                this.escalateCounter++;

                // Example from the default start: 6 empty passes move Two to Three (3600 s); 12
                // more move Three to Four (86400 s). The counter restarts at zero on each move.
                if (this.escalateCounter >= this.currentEscalateValue)
                {
                    SmartInquireTier nextTier = GetNextTier(this.currentInquireTier);
                    this.currentEscalateValue = GetEscalateFactorForTier(nextTier);
                    this.currentInquireTier = nextTier;
                    this.escalateCounter = 0;
                }
            }
        }
    }

    /// <summary>
    /// When there is new data found in the file, then we need to update our internal state causing
    /// the smart poll to switch down to the "ground floor" in terms of the tier that it operates at.
    /// This causes the escalate counter value and the internal tier state to reset.
    /// </summary>
    internal void NewDataFound()
    {
        lock (this.classLock)
        {
            lock (this.classLock)
            {
                // Any data at all drops straight to Tier One (30 s). Two empty passes there return
                // the poll to Tier Two.
                this.currentEscalateValue = GetEscalateFactorForTier(SmartInquireTier.One);
                this.currentInquireTier = SmartInquireTier.One;
                this.escalateCounter = 0;
            }
        }
    }

    /// <summary>
    /// Takes a function pointer that informs the smart polling class whether any new data was found during
    /// the most recent session.  This updates the internal state of the class so that it can decide on the 
    /// least expensive and most efficient way to poll on a given file.
    /// </summary>
    /// <param name="dataFound">A function that returns true if new data was found during the inquire session, and false otherwise.</param>
    internal void ProcessDataFound(Func<bool> dataFound)
    {
      // dataFound runs outside the lock; only the state update that follows is locked.
      if (dataFound())
      {
        this.NewDataFound();
      }
      else
      {
        this.NoNewDataFound();
      }
    }

    private static SmartInquireTier GetNextTier(SmartInquireTier tier)
    {
      switch (tier)
      {
        case SmartInquireTier.One:
          return SmartInquireTier.Two;
        case SmartInquireTier.Two:
          return SmartInquireTier.Three;
        case SmartInquireTier.Three:
          return SmartInquireTier.Four;
        default:
          // Reached only for Tier Four. NoNewDataFound never asks for it because Four's escalate
          // value is -1.
          throw new ArgumentException("No next tier for tier : " + tier);
      }
    }

    private static int GetPollFrequencyForTier(SmartInquireTier tier)
    {
      switch (tier)
      {
        case SmartInquireTier.One:
          return 30;
        case SmartInquireTier.Two:
          return 300;
        case SmartInquireTier.Three:
          return 3600;
        case SmartInquireTier.Four:
          return 86400;
        default:
          throw new InvalidOperationException("Could not determine value for tier : " + tier);
      }
    }

    private static int GetEscalateFactorForTier(SmartInquireTier tier)
    {
      switch (tier)
      {
        case SmartInquireTier.One:
          return 2;
        case SmartInquireTier.Two:
          return 6;
        case SmartInquireTier.Three:
          return 12;
        case SmartInquireTier.Four:
          return -1;
        default:
          throw new InvalidOperationException("Could not determine value for tier : " + tier);
      }
    }
  }
}
