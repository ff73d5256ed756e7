// The start: builds the popup's scene, opens the popup, then presses the button named on each line of
// standard input (or switches the language for "language zh") and prints what the popup and the HUD show.
using System;

var scene = new Scene();
scene.popup.Show();
Console.WriteLine(scene.Describe());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    Console.WriteLine($"> {line}");
    scene.Press(line.Trim());
    Console.WriteLine(scene.Describe());
}
