using System;

namespace com.baidu.api.samples
{
	/*
   	 * A C# sample of using NorvoNia 
   	 */
    class Program
    {
        static void Main(string[] args)
        {
            // Only prints the application base folder; none of the samples is run from here.
            string path = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            Console.WriteLine(path);
        }
    }
}
