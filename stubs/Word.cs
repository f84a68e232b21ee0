// Stand-in for Microsoft.Office.Interop.Word: Word is a host program that can't run here. A document
// is its text: Open and Add read the file, replace-all replaces in it, SaveAs writes it, and PrintOut
// hands it to the print command, lpr (on this machine the stand-in stubs/commands/lpr). Only the
// members that KSzkol calls, with the ref-object signatures it uses.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public enum WdFindWrap { wdFindContinue = 1 }

    public enum WdReplace { wdReplaceAll = 2 }

    public class Application
    {
        private readonly Documents documents = new Documents();

        public Documents Documents { get { return documents; } }
        /// <summary>
        /// Fixed at 0 in this stub; in Word this counts the print jobs still spooling in the
        /// background.
        /// </summary>
        public int BackgroundPrintingStatus { get { return 0; } }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Documents
    {
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            return new Document { Name = (string)Template, Text = File.ReadAllText((string)Template) };
        }

        public Document Open(ref object FileName, ref object x2, ref object x3, ref object x4, ref object x5,
            ref object x6, ref object x7, ref object x8, ref object x9, ref object x10, ref object x11,
            ref object x12, ref object x13, ref object x14, ref object x15, ref object x16)
        {
            return new Document { Name = (string)FileName, Text = File.ReadAllText((string)FileName) };
        }
    }

    public class Document
    {
        internal string Name = "Dokument";
        internal string Text = "";

        /// <summary>The whole document is one story.</summary>
        public IEnumerable<Range> StoryRanges { get { return new[] { new Range(this) }; } }

        public void Activate() { }

        public void SaveAs(ref object FileName, ref object x2, ref object x3, ref object x4, ref object x5,
            ref object x6, ref object x7, ref object x8, ref object x9, ref object x10, ref object x11,
            ref object x12, ref object x13, ref object x14, ref object x15, ref object x16)
        {
            File.WriteAllText((string)FileName, Text);
        }

        /// <summary>
        /// Every argument, Copies and Pages among them, is ignored here, whereas Word honours them.
        /// </summary>
        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint,
            ref object PrintZoomColumn, ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetFileName(Name) + ".txt");
            File.WriteAllText(file, Text);
            ProcessStartInfo info = new ProcessStartInfo("lpr", "\"" + file + "\"");
            info.UseShellExecute = false;
            Process.Start(info).WaitForExit();
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument) { }
    }

    public class Range
    {
        private readonly Find find;

        internal Range(Document document) { find = new Find(document); }

        public Find Find { get { return find; } }
    }

    public class Replacement
    {
        public string Text { get; set; }
    }

    public class Find
    {
        private readonly Document document;
        private readonly Replacement replacement = new Replacement();

        internal Find(Document document) { this.document = document; }

        public string Text { get; set; }
        public Replacement Replacement { get { return replacement; } }
        public WdFindWrap Wrap { get; set; }

        /// <summary>Replaces every occurrence of Text with Replacement.Text when Replace is wdReplaceAll.</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            // FindText, MatchCase, MatchWholeWord and Wrap are ignored in this stub, which always
            // searches for the Text property with an exact, case-sensitive match; Word searches
            // for FindText when it is passed.
            bool found = document.Text.Contains(Text);
            if (found && Replace is WdReplace && (WdReplace)Replace == WdReplace.wdReplaceAll)
                document.Text = document.Text.Replace(Text, Replacement.Text ?? "");
            return found;
        }
    }
}
