// Stand-in for the game's main menu: the engine calls its Update once a frame.
public class FejdStartup
{
    private void Update() { }
}
