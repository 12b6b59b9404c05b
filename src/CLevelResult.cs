namespace game
{
    /// <summary>
    /// A finished level's score, beside the best score and time kept before it.
    /// </summary>
    public class CLevelResult
    {
        public int total_points;
        public int last_total_points;
        public float last_best_time;
    }
}
