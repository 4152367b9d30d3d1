/*
 * Checks the DigraphFreq grids that the Variety of Contacts and Digraph Frequency menu items open.
 * Cell finds a control by a name made of column then row number: the column is a pair's second
 * letter and the row its first (A = 1, B = 2), and cell 3,3 holds the total of all pairs counted.
 */
using System.Linq;
using System.Windows.Forms;
using CryptoCrack;
using Xunit;

namespace Security.Tests
{
	public class DigraphTests
	{
		private static string Cell(Form grid, int col, int row)
		{
			// First throws when no control has that name, so a wrong column or row fails the test
			// instead of reading a blank.
			return grid.Controls.Cast<Control>().First(c => c.Name == col.ToString() + row.ToString()).Text;
		}

		[Fact]
		public void TheGridCountsThePairsOfTheCipher()
		{
			TestEnvironment.Setup("THE");
			using (var window = new MainForm())
			{
				window.txtCipher.Text = "ABAB\r\nBA";
				window.mnuVarietyOfContacts.PerformClick();
				Form contacts = Application.OpenForms.OfType<DigraphFreq>().Last();
				Assert.Equal("Variety of Contacts", contacts.Text);
				// A,B,A,B,B,A: AB twice, BA twice, BB once
				Assert.Equal("2", Cell(contacts, 2, 1));
				Assert.Equal("2", Cell(contacts, 1, 2));
				Assert.Equal("1", Cell(contacts, 2, 2));
				// where the row and column totals meet: all the pairs counted
				Assert.Equal("5", Cell(contacts, 3, 3));
				contacts.Close();
				window.mnuDigraphFrequency.PerformClick();
				Form digraphs = Application.OpenForms.OfType<DigraphFreq>().Last();
				Assert.Equal("Digraph Frequency Count", digraphs.Text);
				// pairs AB, AB, BA
				Assert.Equal("2", Cell(digraphs, 2, 1));
				Assert.Equal("1", Cell(digraphs, 1, 2));
				// A pair that never occurs shows an empty cell, not "0".
				Assert.Equal("", Cell(digraphs, 2, 2));
				Assert.Equal("3", Cell(digraphs, 3, 3));
				digraphs.Close();
			}
		}
	}
}
