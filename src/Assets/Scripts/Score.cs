    /// <summary>
    /// Holds a player name and a point total as a value. Two scores are equal only when both are
    /// exactly Score, not a subclass, and their names and points match. The hash XORs the name's
    /// hash, or zero for a null name, with the points' hash, so equal scores hash alike.
    /// </summary>
    public class Score
    {
        public string name;
        public int points;	

        public Score()
        {
        }

        public Score(string name, int points)
        {
            this.name = name;
            this.points = points;
        }

        public override string ToString()
        {
            return string.Format("[Score: {0}, {1}]", name, points);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != typeof(Score))
                return false;

            Score other = (Score)obj;
            return name == other.name && points == other.points;
        }

        public override int GetHashCode()
        {
            return (name != null ? name.GetHashCode() : 0) ^ points.GetHashCode();
        }


    }
