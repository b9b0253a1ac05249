// The start: builds the scene, then runs the typed commands, one a line, until the input ends, and
// shows the screen after each.
var scene = new Scene();
System.Console.WriteLine(Scene.Usage);
string line;
while ((line = System.Console.ReadLine()) != null)
{
    System.Console.WriteLine("> " + line);
    System.Console.Write(scene.Run(line));
}
