// Starts the calculator. Reads button names from standard input, several to a line, clicks each,
// runs frames until a share started by the line is done, and prints the screen.
using System;

var scene = new Scene();
Console.WriteLine(scene.Screen());
string line;
while ((line = Console.ReadLine()) != null) {
	foreach (string name in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
		string refused = scene.Click(name);
		if (refused != null)
			Console.WriteLine(refused);
	}
	scene.Run(5f);
	Console.WriteLine(scene.Screen());
}
