/*
 * Parses a wait time in seconds from the command line, with an optional -s flag to suppress
 * output, then blocks the process for that long; bad arguments and parse or range exceptions print
 * the usage text instead.
 */
using System;
using System.Threading;
using System.Globalization;

namespace wait
{
    class Program
    {
    	static void Main(string[] args)
    	{
    		
    		try
    		{
    			// Check for parameter errors
    			if(args.Length < 1 || args.Length > 2)
    			{
    				Help();
    				return;
    			}
    			
    			// Invariant culture makes "0.5" parse with a dot on any system locale; non-numeric
    			// text throws and lands in the catch below.
    			float time = Convert.ToSingle(args[0],CultureInfo.InvariantCulture);
    			if(time < 0)
    			{
    				throw new ArgumentOutOfRangeException("<time> must be > 0!");
    			}
    			
    			bool silent = false;
    			if(args.Length == 2) {
    				if(args[1] == "-s") {
    					silent = true;
    				} else {
    					Help();
    					return;
    				}
    			}
    			
    			// Converts to milliseconds, truncating: 0.5 becomes 500, and 0.0004 becomes 0.
    			long sleepTime = (long)(time * 1000f);
    			if(!silent) {
    				Console.WriteLine(String.Format("Waiting {0} seconds...", time));
    			}
    			// Thread.Sleep takes at most int.MaxValue ms (about 24.8 days), so longer waits go in parts.
    			for(; sleepTime > int.MaxValue; sleepTime -= int.MaxValue) {
    				Thread.Sleep(int.MaxValue);
    			}
    			// The loop leaves at most int.MaxValue, so this cast cannot overflow.
    			Thread.Sleep((int)sleepTime);
    		}
    		catch(Exception e)
    		{
    			Console.WriteLine(e.Message);
    			Help();
    		}
    	}
    	
    	static void Help()
    	{
    		Console.WriteLine("Parameter Error.");
    		Console.WriteLine("Usage: mwait <time> [-s]");
    		Console.WriteLine("       Where <time> is the number of seconds to wait.");
			Console.WriteLine("       Must be >= 0 and may be fractions of seconds, like 0.5.");
			Console.WriteLine("       Optional -s argument turns mwait silent (no output).");
    	}
    }
}
