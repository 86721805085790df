/*
 * Pairs one recognised character with its zone on the page and tests whether that zone overlaps
 * another zone; disposing the object disposes the zone.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows;
using Point = System.Drawing.Point;
using Rectangle = System.Windows.Rect;
using Size = System.Windows.Size;
using Vector = System.Windows.Vector;

namespace ABBYYEngine
{
    public class OBSCharacter : IDisposable
    {
        private char _character;
        private DRADEZA.Zone _position;

        public char Character
        {
            get { return _character; }
            set { _character = value; }
        }

        public DRADEZA.Zone Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Both zones become WPF rectangles, the tested zone shifted by offsetX and offsetY and the
        /// character's own zone unshifted, and the result is true unless their intersection is
        /// Rect.Empty. Rectangles that only touch give a zero-size, non-empty intersection and
        /// count as inside.
        /// </summary>
        public bool IsCharacterInZone(DRADEZA.Zone zone, int offsetX, int offsetY)
        {
            Stopwatch sw = Stopwatch.StartNew();
            
            var isCharacterInZone = Equals(Rectangle.Intersect(AbbyyVisualUtilities.ConvertZoneToRectangle(zone, offsetX, offsetY), AbbyyVisualUtilities.ConvertZoneToRectangle(Position, 0, 0)), Rectangle.Empty);

            sw.Stop();

            return !isCharacterInZone;
        }

        public void Dispose()
        {
            Position.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
