// A stand-in for the game, which hosts the map script: it creates the script, gives it the
// name=value arguments as its variables, calls its Main() and prints what the script asked of the
// engine stand-in, a line each.
public static class Host
{
    static void Main(string[] args)
    {
        RMScript script = new RMScript();
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=', 2);
            if (pair.Length == 2) RandomMap.Variables[pair[0]] = pair[1];
        }
        script.Main();
        foreach (string line in RandomMap.Log) System.Console.WriteLine(line);
    }
}
