/*
 * Carries a page number, whether the page was identified, and its associated Model, set at
 * construction or afterwards.
 */
using DRADEZA;

namespace ABBYYEngine
{
    public class Page
    {
        public int Num { get; set; }
        public bool IsIdentified { get; set; }
        public Model Model { get; set; }

        public Page() { }

        public Page(int num, bool isIdentified, Model model)
        {
            Num = num;
            IsIdentified = isIdentified;
            Model = model;
        }
    }
}
