/*
 * Declares an OCR engine's operations: loading documents and profiles, reading page or zone text,
 * finding a value's zone, and releasing the engine.
 */
using DRADEZA;
using System.Collections.Generic;

namespace ABBYYEngine
{
    public interface IOCREngine
    {
        void ReleaseEngine();

        string GetTextFromZone(Zone zone, int offsetX, int offsetY, int numPage, List<Option> options);

        string GetText(int numPage);

        void GetOCROfDocument();

        /// <summary>
        /// Because numpage is passed by ref, an implementation can change the caller's page number.
        /// </summary>
        Zone GetZoneForValue(SplittedDoc doc, string value, Zone searchZone, ref int numpage);

        object LoadDocument(string documentpath);

        void LoadProfile(string profileName);
    }
}
