using System;

internal static class Example
{
    private static int Main()
    {
        try
        {
            PublisherTrust.RequireInstalled();
            Console.WriteLine("Сертификат издателя установлен.");
            return 0;
        }
        catch (Exception exception)
        {
            Console.WriteLine(exception.Message);
            return 1;
        }
    }
}
