using System;
using System.IO;
using System.Windows.Forms;

namespace MultiTankApp
{
	public partial class CommService : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes the comm log to file, using the given header and count.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="locHeader">The loc header.</param>
		/// <param name="dataToGo">The data to go.</param>
		/// <param name="locCount">The loc count.</param>
		public void write_commlog(string fileName,string locHeader, byte [] dataToGo, ushort locCount)
		{							
			TextWriter tw = null;

			if (CommLogFlag)
			{
				string pathString =Application.StartupPath + "\\" + fileName + " "  + DateTime.Now.ToString("MMddyy") + ".txt";

				try
				{
					tw = new StreamWriter(pathString,true);
					pathString = locHeader + " -- " + DateTime.Now.ToString("HH:mm:ss") + " -- ";
				
					// locCount must not exceed dataToGo.Length. Only IOException is caught, so an
					// overrun throws.
					for(ushort i = 0; i < locCount; i++)
					{
						pathString += dataToGo[i].ToString("X2") + " ";

						// A line is written after every 32 bytes, so 70 bytes give lines of 32, 32
						// and 6, with only the first carrying the header and time.
						if((i & 31) == 31)
						{
							tw.WriteLine(pathString);
							pathString = "";
						}
					}
					// Writes the trailing partial line. With zero bytes, only the timestamp prefix
					// is written.
					if(pathString.Length > 0)
					{
						tw.WriteLine(pathString);
					}
				}
				catch(IOException )
				{
				}
				finally
				{
					// tw stays null when opening the file failed.
					if (tw != null)
					{
						tw.Close();
					}
				}
			}
		}

		/// <summary>
		/// Writes the comm log to file using the given count.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="dataToGo">The data to go.</param>
		/// <param name="locCount">The loc count.</param>
		public void write_commlog(string fileName, byte [] dataToGo, ushort locCount)
		{							
			TextWriter tw = null;

			if (CommLogFlag)
			{
				string pathString =Application.StartupPath + "\\" + fileName + " " + DateTime.Now.ToString("MMddyy") + ".txt";

				try
				{
					tw = new StreamWriter(pathString,true);					
					pathString = DateTime.Now.ToString("HH:mm:ss") + " -- ";
					
					for(ushort i = 0; i < locCount; i++)
					{
						pathString += dataToGo[i].ToString("X2") + " ";

						// Same as the headed overload but wraps every 16 bytes, so 40 bytes give
						// 16, 16 and 8.
						if((i & 15) == 15)
						{
							tw.WriteLine(pathString);
							pathString = "";
						}
					}
					if(pathString.Length > 0)
					{
						tw.WriteLine(pathString);
					}
				}
				catch(IOException )
				{
				}
				finally
				{
					if (tw != null)
					{
						tw.Close();
					}
				}
			}
		}

		public void Restore_From_Minimized()
		{
			ShowWindow(this.Handle, 9);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
