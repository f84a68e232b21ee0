// Stand-in for the DocX library (Novacode), which no package serves: DocX.Load, Paragraphs with
// ReplaceText, SaveAs and Dispose, handing on to DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Novacode
{
    public class DocX : IDisposable
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly WordprocessingDocument document;

        private DocX(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            stream.Write(bytes, 0, bytes.Length);
            document = WordprocessingDocument.Open(stream, true);
        }

        public static DocX Load(string path) { return new DocX(path); }

        /// <summary>The paragraphs of the document's body, those in its tables too.</summary>
        public List<Paragraph> Paragraphs
        {
            get { return document.MainDocumentPart.Document.Body.Descendants<W.Paragraph>().Select(p => new Paragraph(p)).ToList(); }
        }

        public void SaveAs(string path)
        {
            document.Save();
            File.WriteAllBytes(path, stream.ToArray());
        }

        public void Dispose()
        {
            document.Dispose();
            stream.Dispose();
        }
    }

    public class Paragraph
    {
        private readonly W.Paragraph paragraph;

        internal Paragraph(W.Paragraph paragraph) { this.paragraph = paragraph; }

        /// <summary>
        /// Replaces every occurrence, also one that Word split across runs: the new text goes where the
        /// occurrence starts, and the rest of the occurrence is cut from the texts that follow.
        /// </summary>
        public void ReplaceText(string searchValue, string newValue)
        {
            List<W.Text> texts = paragraph.Descendants<W.Text>().ToList();
            int at = string.Concat(texts.Select(t => t.Text)).IndexOf(searchValue, StringComparison.Ordinal);
            while (at >= 0)
            {
                int i = 0;
                while (at >= texts[i].Text.Length)
                    at -= texts[i++].Text.Length;
                int left = searchValue.Length;
                int cut = Math.Min(left, texts[i].Text.Length - at);
                texts[i].Text = texts[i].Text.Substring(0, at) + newValue + texts[i].Text.Substring(at + cut);
                texts[i].Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve;
                for (int j = i + 1; (left -= cut) > 0; j++)
                {
                    cut = Math.Min(left, texts[j].Text.Length);
                    texts[j].Text = texts[j].Text.Substring(cut);
                }
                int next = texts.Take(i).Sum(t => t.Text.Length) + at + newValue.Length;
                at = string.Concat(texts.Select(t => t.Text)).IndexOf(searchValue, next, StringComparison.Ordinal);
            }
        }
    }
}
