/*
 * Wraps an OCR engine Paragraph with its page number and lazily caches its text, bounding zone and
 * per-character positions. GetCharacters builds one OBSCharacter per character of Text from the
 * engine's character parameters. That cached list feeds GetZoneForValue, which turns a substring
 * into a zone spanning its first to last character. It also feeds GetOBSCharactersInZone, which
 * tests the paragraph rectangle against a zone before filtering characters. Dispose releases the
 * characters and drops every reference.
 */
using FREngine;
using DRADEZA;
using DRADEZA.Utilities;
using OPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ABBYYEngine
{
    public class OBSParagraph : IDisposable
    {
        private int _numPage;
        private List<OBSCharacter> _characters;
        private string _text;
        private Zone _position;
        private Paragraph _paragraph;

        public int NumPage { get => _numPage; set => _numPage = value; }
        public List<OBSCharacter> Characters { get => _characters; set => _characters = value; }
        public string Text
        {
            get
            {
                // Text is read from Paragraph on first use and then cached, but an empty text is
                // read again on every access. Text, Position and GetCharacters all need Paragraph
                // to be set.
                if (string.IsNullOrEmpty(_text))
                    _text = Paragraph.Text;
                return _text;
            }
            set => _text = value;
        }
        /// <summary>
        /// Built once from the engine's edges: Left 100, Top 50, Right 400 and Bottom 80 give a
        /// zone at (100, 50) sized 300 by 30.
        /// </summary>
        public Zone Position { get => _position ?? (_position = new Zone(Paragraph.Left, Paragraph.Top, Paragraph.Right - Paragraph.Left, Paragraph.Bottom - Paragraph.Top)); set => _position = value; }
        public Paragraph Paragraph { get => _paragraph; set => _paragraph = value; }

        public OBSParagraph() { }

        public OBSParagraph(Paragraph paragraph, int numPage)
        {
            Paragraph = paragraph;
            NumPage = numPage;
        }

        /// <summary>
        /// Retourne la zone d'une chaine dans le paragraphe
        /// </summary>
        public Zone GetZoneForValue(string value, List<OBSCharacter> characters = null)
        {
            // A caller-supplied list is searched as given; otherwise characters are fetched only
            // when Text contains value. The zone starts at the first matched character, spans to
            // the right edge of the last and takes the first character's height, so a first at X
            // 10 and a last at X 30 with width 6 give width 26. No match, an empty value or any
            // exception returns an empty Zone.
            try
            {
                if (characters == null && Text.Contains(value))
                    characters = GetCharacters();               
                
                if (characters != null && characters.Any())
                {                    
                    if (string.Join("", characters.Select(c => c.Character).ToArray()).Contains(value))
                    {
                        for (int i = 0; i < characters.Count; i++)
                        {
                            if (value.ToCharArray(0, 1)[0] == characters[i].Character)
                            {
                                // Since the joined text is known to contain value, the first full
                                // match is reached before i comes close enough to the end for
                                // Substring to overrun.
                                if (string.Join("", characters.Select(c => c.Character).ToArray()).Substring(i, value.Length) == value)
                                {
                                    Zone zoneFirst = characters[i].Position;
                                    Zone zoneLast = characters[i + (value.Length - 1)].Position;
                                    return new Zone(zoneFirst.X, zoneFirst.Y, zoneLast.X - zoneFirst.X + zoneLast.Width, zoneFirst.Height);
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception e)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'appel de la méthode GetZoneForValue", this.GetType(), e);                
            }   
            return new Zone();
        }

        public List<OBSCharacter> GetOBSCharactersInZone(Zone zone, int offsetX, int offsetY)
        {
            List<OBSCharacter> charactersInZone = new List<OBSCharacter>();
            try
            {
                // Offsets shift only the requested zone while the paragraph rectangle is used as
                // is, and characters are read only when the two overlap.
                if (IsParagraphInZone(zone, offsetX, offsetY))
                {
                    List<OBSCharacter> characters = GetCharacters();
                    charactersInZone.AddRange(characters.Where(c => c.IsCharacterInZone(zone, offsetX, offsetY)).ToList());
                    // Nettoyage de la mémoire
                    foreach (var character in characters)
                        character.Dispose();
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("Une erreur est survenue lors de l'appel de la méthode GetOBSCharactersInZone", this.GetType(), e); 
            }
            return charactersInZone;
        }

        public bool IsParagraphInZone(Zone zone, int offsetX, int offsetY)
        {
            try
            {
                System.Windows.Rect paragraphPosition = AbbyyVisualUtilities.ConvertZoneToRectangle(Position, 0, 0);
                // Rect.Intersect yields Rect.Empty when the rectangles do not overlap, which makes
                // this false.
                return !Rect.Equals(Rect.Intersect(AbbyyVisualUtilities.ConvertZoneToRectangle(zone, offsetX, offsetY), paragraphPosition), Rect.Empty);
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
                return false;
            }
        }

        /// <summary>
        /// Retourne la liste des caractères du paragraphe
        /// </summary>
        public List<OBSCharacter> GetCharacters()
        {
            // Once built, the list is cached and returned as is, including a list left partly
            // filled by an exception.
            if (Characters != null)
                return Characters;

            Characters = new List<OBSCharacter>();
            try
            {
                // Character i of Text is paired with the engine's character parameters at index i,
                // each giving a zone from its left/top corner to its right/bottom edges.
                for (int i = 0; i < Text.Length; i++)
                {
                    CharParams charParams = EngineLoader.Engine.CreateCharParams();
                    Paragraph.GetCharParams(i, charParams);
                    int xPosition = charParams.Left;
                    int yPosition = charParams.Top;

                    OBSCharacter character = new OBSCharacter { Character = Text[i], Position = new Zone(xPosition, yPosition, charParams.Right - xPosition, charParams.Bottom - yPosition) };
                    Characters.Add(character);
                    character.Dispose(); 
                    charParams = null;
                }
            }
            catch (Exception e)
            {
                LogFileManager.Error("", GetType(), e);
            }
            return Characters;
        }

        public void Dispose()
        {
            if (Characters != null)
            {
                foreach (OBSCharacter obsCharacter in Characters)
                    obsCharacter.Dispose();
                Characters.Clear();
            }
            // Afterwards the lazy getters would rebuild from Paragraph, which is now null, so the
            // instance is not meant to be used again.
            Characters = null;
            Position = null;
            Text = null;
            Paragraph = null;
            GC.SuppressFinalize(this);
        }
    }
}
