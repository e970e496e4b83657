// The start: reads commands, one a line, until quit or the end of the input.
using System;

var host = new Host();
string line;
while ((line = Console.ReadLine()) != null && host.Run(line))
{
}
