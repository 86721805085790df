using System;
using System.Collections.Generic;

namespace DRADEZA
{
    public class Liste
    {
        public string Name { get; set; }
        public List<string> items { get; set; }

        public Liste(string name)
        {
            this.Name = name;
            items = new List<string>();
        }

        public Liste()
        {

        }

        /// <summary>
        /// Tri une list en entré mais de type array[].
        /// </summary>
        /// <param name="list"> Liste trié par ordre alphabétique. </param>
        public string[] Sort(string[] list)
        {
            List<string> text = new List<string>();

            foreach (string res in list)
            {
                text.Add(res);
            }
            // Uses the default comparer, which follows the current culture.
            text.Sort();
            list.Initialize();

            for (int i = 0; i < text.Count; i++)
            {
                list[i] = text[i];
            }

            return list;
        }


        /// <summary>
        /// Tri une list en entré mais de type List&lt;string&gt;.
        /// </summary>
        /// <param name="list"> Liste trié par ordre alphabétique. </param>
        public void Sort(List<string> list)
        {
            list.Sort();
        }
    }
}
