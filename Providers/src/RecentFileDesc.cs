/*
 * Represents one line of the recent-files list: a project path and a favorite flag, which is
 * written as a leading "*".
 */
namespace Providers
{
    public class RecentFileDesc:IRecentFile
    {
        public RecentFileDesc(string s)
        {
            // A line containing "*" counts as a favorite and its first character is dropped, so
            // "*a.prj" gives "a.prj"; ToString puts the star back.
            if (s.Contains("*"))
            {
                this.ProjectPath = s.Substring(1);
                this.IsFavorite = true;
            }
            else
            {
                this.ProjectPath = s;
                this.IsFavorite = false;
            }
        }
        public string ProjectPath { get; }
        public bool IsFavorite { get; set; }

        public bool StillExists { get; set; }

        public override string ToString()
        {
            if (IsFavorite)
            {
                return "*" + this.ProjectPath;
            }
            else
            {
                return this.ProjectPath;
            }
        }
    }
}
