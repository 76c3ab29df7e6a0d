/*
 * Measures elapsed time with the Windows performance counter through KERNEL32. The constructor
 * reads the counter frequency once and records a start count. Each Elapsed property reads the
 * counter, subtracts the start and scales the difference by that frequency. Start moves the
 * reference point, so later readings measure from the new moment.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixritra.PM 
{
	public class HighResTimer 
	{
		[DllImport("KERNEL32")]
		private static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);
        
		[DllImport("KERNEL32")]
		private static extern bool QueryPerformanceFrequency(ref long lpFrequency);

		private const int TimespanTicksPerSecond = 10000000;
		private const int MicrosecondsPerSecond = 1000000;
		private const int MillisecondsPerSecond = 1000;
        
		public HighResTimer() 
		{
			TicksPerSecond = GetTicksPerSecond();
			Start();
		}

		public long TickCount
		{
			get
			{
				long ticks = 0;

				QueryPerformanceCounter( ref ticks );
                
				return ticks;
			}
		}

		public long ElapsedTickCount 
		{
			get
			{
				long   currentTicks;
				long   elapsedTicks;
                
				currentTicks = TickCount;

				if ( currentTicks >= _startTickCount )
				{
					elapsedTicks = ( currentTicks - _startTickCount );
				}
				else
				{
					// A current count below the start is treated as the counter having wrapped
					// past long.MaxValue, and the two pieces are added together.
					elapsedTicks = long.MaxValue - _startTickCount + currentTicks;
				}
   
				return elapsedTicks;
			}
		}

        
		public long ElapsedTimeSpanTicks
		{
			get
			{
				long   elapsedTicks;
				long   timespanTicks;

				elapsedTicks = ElapsedTickCount;
            
				if ( TicksPerSecond > TimespanTicksPerSecond )
				{
					// Floating point is faster than integer division.
					timespanTicks = (long)( elapsedTicks * ( TimespanTicksPerSecond / (double)TicksPerSecond ) );
				}
				else
				{
					// Multiplying before dividing keeps sub-second precision; e.g. at 3,579,545
					// counts per second, 3,579,545 elapsed counts give 10,000,000 TimeSpan ticks,
					// which is one second.
					timespanTicks = elapsedTicks * TimespanTicksPerSecond / TicksPerSecond;
				}
    
				return timespanTicks;
			}
		}
        
		public int ElapsedMicroseconds 
		{
			get 
			{
				long elapsedTicks;
				long microseconds;

				elapsedTicks = ElapsedTickCount;
        
				microseconds = elapsedTicks * MicrosecondsPerSecond / TicksPerSecond;

				// Results beyond int range are clamped; in microseconds that limit is reached
				// after about 2,147 seconds.
				if ( microseconds > int.MaxValue )
				{
					microseconds = int.MaxValue;
				}
        
				return (int)microseconds;
			}
		}
		
		public int ElapsedMilliseconds
		{
			get 
			{
				long elapsedTicks;
				long milliseconds;
            
				elapsedTicks = ElapsedTickCount;
           
				milliseconds = elapsedTicks * MillisecondsPerSecond / TicksPerSecond;

				if ( milliseconds > int.MaxValue )
				{
					milliseconds = int.MaxValue;
				}
            
				return (int)milliseconds;
			}
		}
        
		public int ElapsedSeconds
		{
			get 
			{
				long elapsedTicks;
				long seconds;
                
				elapsedTicks = ElapsedTickCount;
               
				seconds = elapsedTicks / TicksPerSecond;

				if ( seconds > int.MaxValue )
				{
					seconds = int.MaxValue;
				}
            
				return (int)seconds;
			}
		}
        
		public string ElapsedTime 
		{
			get 
			{
				long elapsedTicks;
				TimeSpan timeSpan;
                
				elapsedTicks = ElapsedTimeSpanTicks;
            
				timeSpan = new TimeSpan( elapsedTicks );
            
				return timeSpan.ToString();
			}
		}
        
        
		public void Start()
		{
			_startTickCount = TickCount;
		}
        
        
		private long GetTicksPerSecond()
		{
			long ticksPerSecond = 0;
            
			QueryPerformanceFrequency( ref ticksPerSecond );
     
			// A zero or negative frequency becomes long.MaxValue so the divisions never divide by
			// zero; elapsed values then stay near 0.
			if ( ticksPerSecond <= 0 )
			{
				ticksPerSecond = long.MaxValue;
			}
            
			return ticksPerSecond;
		}
        
        
        
		/// <summary>
		/// Counter value taken by the last Start; the constructor calls Start, so a new timer
		/// measures from its creation.
		/// </summary>
		private long       _startTickCount;

		private readonly long TicksPerSecond;
	}
}
