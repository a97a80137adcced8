// The start: the phone stand-in runs the app against the events backend named by the argument;
// each line of standard input is a tap, by the text on screen, or "refresh".
using Almero.Host;

Phone.Start(args[0]);
for (string line; (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    Phone.Settle();
    Phone.Tap(line.Trim());
}
Phone.Settle();
