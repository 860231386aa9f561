// The start: builds the ship's scene and runs the engine's loop on typed commands, one a line,
// until quit or the end of input. The commands are in the README.
var ship = new Ship();
System.Console.WriteLine("The ship is ready: type a command (see the README), quit to end.");
string line;
while ((line = System.Console.ReadLine()) != null && ship.Do(line))
{
}
