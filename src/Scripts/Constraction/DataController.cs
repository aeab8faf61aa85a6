namespace Constraction
{
    public class DataController : Controller
    {
        public int currentMission;  // index of the mission to play
    }
}
