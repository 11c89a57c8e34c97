/*
 * Collects settings as a list of entries (named values, comments, and markers that open or close a
 * group element) and writes them all to one XML file only when Close is called. The file has a
 * root Datas element after a comment giving date, time and file name. The Write overloads turn
 * fonts, sizes, points, rectangles, colors, numbers and arrays into strings and funnel into the
 * three-argument Write, so every value ends up as text. The static methods work on an existing
 * file instead: they read each element other than Datas with the node after it, drop or append
 * entries, and rewrite the whole file. Failures while reading or writing are swallowed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;

namespace MyTools
{
	public class WriteXML
	{
		/// <summary>
		/// Close reads an entry as a group opener when startelement is non-empty, else as a group
		/// closer when endelement is non-empty, else as a comment and/or a named value.
		/// </summary>
		private struct Data
		{
			public string element;
			public string inhalt;
			public string comment;
			public string startelement;
			public string endelement;

			
		}
                
                /// <summary>
                /// One element read back from a file: its name and the value of the node read right
                /// after it, normally its text.
                /// </summary>
                public struct Eintrag
                        {public string element;
                         public string tvalue;
                        }
                        
                        
		string xmlfilename;
		/// <summary>
		/// Entries are kept in call order, and Close writes them in that same order, so nesting
		/// follows the BeginElement and EndElement calls.
		/// </summary>
		List<Data>elemente;

                /// <summary>
                /// Public so callers can change it before Close, which is the only place this field
                /// is used.
                /// </summary>
                public System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("ISO-8859-1");	
                public WriteXML(string filename)
		{
			xmlfilename=filename;
			elemente=new List<Data>();
		}

                public WriteXML()
		{
			// With an empty name, opening the writer in Close throws and the error is swallowed,
			// so no file results.
			xmlfilename="";
			elemente=new List<Data>();
		}


                /// <summary>
                /// Stores three entries under prefixed names; the size is truncated, so a
                /// 10.5-point font is saved as 10.
                /// </summary>
                public void Write(string element,Font font)
                { Write("FONTNAME_" +element,font.Name);
                     Write("FONTSIZE_" +element,(int)(font.Size));
                     Write("FONTSTYLE_" +element, font.Style.ToString());
                }

                /// <summary>
                /// Stored as comma-joined text, e.g. an 800x600 size as "800,600"; Point and
                /// Rectangle follow the same pattern.
                /// </summary>
                public void Write(string element,Size s)
                {string datum=s.Width.ToString()+"," + s.Height.ToString();
                    Write(element,datum); }
                public void  Write(string element,Point p)
                {string datum=p.X.ToString()+"," + p.Y.ToString();
                    Write(element,datum); }
                /// <summary>
                /// The color is stored as its 32-bit ARGB integer, e.g. opaque red as -65536.
                /// </summary>
                public void Write(string element,Color c)
                {  Write(element,c.ToArgb()); 
                }

                
                public void Write(string element,Rectangle r)
                {string datum=r.X.ToString()+"," +r.Y.ToString()+"," 
                             +r.Width.ToString()+"," +r.Height.ToString();
                    Write(element,datum); }

                /// <summary>
                /// Each array item becomes its own element with the same name; a null array adds
                /// nothing.
                /// </summary>
                public void Write(string element,string[] inhalt)
				{
					if (inhalt==null) return;
					foreach(string e in inhalt) 
						Write(element,e,"");
				}
				
                public void Write(string element,string inhalt)
				{
					if (inhalt==null) return;
					Write(element,inhalt,"");
				}
                /// <summary>
                /// A null value adds nothing; an empty value is stored, but Close then writes only
                /// its comment.
                /// </summary>
                public void Write(string element,string inhalt,string comment)
				{if (inhalt==null) return;
					Data d=new Data();
					d.startelement="";
					d.endelement="";
					d.element=element;
					d.inhalt=inhalt;
					d.comment=comment;
					elemente.Add(d);
				}
                
                /// <summary>
                /// Entries added between this call and the matching EndElement are written inside
                /// this element.
                /// </summary>
                public void BeginElement(string startelement)
				{
					Data d=new Data();
					d.startelement=startelement;
					d.endelement="";
					elemente.Add(d);
				}
                /// <summary>
                /// Close only checks that endelement is non-empty, and it then closes the most
                /// recently opened group.
                /// </summary>
                public void EndElement()
				{
					Data d=new Data();
					d.startelement="";
					d.endelement="end";
					elemente.Add(d);
				}
				
                /// <summary>
                /// Empty name and value mean Close writes only the comment for this entry.
                /// </summary>
                public void Comment(string comment)
                {Write("","",comment);}

                public void Write(string element,bool inhalt)
				{
					Write(element,inhalt.ToString(),"");
				}
				
				
				
				public void Write(string element,bool[] inhalt)
				{
					if (inhalt==null) return;
					foreach(bool b in inhalt)
						Write(element,b.ToString(),"");
				}
				
				
				public void Write(string element,int[] inhalt)
				{
					if (inhalt==null) return;
					
					foreach(int c in inhalt)
						Write(element,c.ToString(),"");
				}
				
				public void Write(string element,int inhalt)
				{
					Write(element,inhalt.ToString(),"");
				}

                public void Write(string element,long[] inhalt)
				{
					if (inhalt==null) return;
					
					foreach(long c in inhalt)
						Write(element,c.ToString(),"");
				}

             

                public void Write(string element,float[] inhalt) 
                    {
                    if (inhalt==null) return;
					foreach(float c in inhalt)
							Write(element,c.ToString(),"");
				}

                
				public void Write(string element,long inhalt)
				{
					Write(element,inhalt.ToString(),"");
				}

                public void Write(string element,int inhalt,string comment)
				{
					Write(element,inhalt.ToString(),comment);
				}
				

                /// <summary>
                /// The value is narrowed to float first, so only float precision reaches the file.
                /// </summary>
                public void Write(string element,double inhalt)
                         { float inh=(float)inhalt; Write(element,inh.ToString());   }

               

                public void Write(string element,float inhalt)
				{
					Write(element,inhalt.ToString(),"");
				}

                public void Write(string element,float inhalt,string comment)
				{
					Write(element,inhalt.ToString(),comment);
				}
				

				
                public void Close()
				{
					// Without entries, no file is created or overwritten.
					if (elemente.Count==0) return;
					XmlTextWriter xml=null;
					try
					{
						xml=new XmlTextWriter(xmlfilename,encoding);
						xml.Formatting=Formatting.Indented;
						xml.WriteStartDocument();
						string s=DateTime.Now.ToLongDateString()+"  " +DateTime.Now.ToLongTimeString()+"  "
						                                                        +Path.GetFileName(xmlfilename)+"  ";
						xml.WriteComment(s);
						xml.WriteStartElement("Datas");
                        for (int i=0;i<elemente.Count;i++)
						{Data d=elemente[i];
							// Opening markers are tested first, so an entry is never read as both
							// opener and closer.
							if (d.startelement!="") 
								xml.WriteStartElement(d.startelement);
							else
								if (d.endelement!="") xml.WriteEndElement();
							
							else
							{
								if (d.comment!="") xml.WriteComment(d.comment);
								// An element with an empty name or value is not written, though
								// its comment still is.
								if (d.element!="" && d.inhalt!="")
									xml.WriteElementString(d.element,d.inhalt);
							}
						}
						
                        xml.WriteEndElement();
						xml.WriteEndDocument();
						xml.Flush();
						xml.Close();
					}
                    catch
					{// The file is closed on a failed write too, and an error in closing is
					 // swallowed like the first.
					 try {if (xml!=null) xml.Close();} catch {}}
				}

                #region Static

                /// <summary>
                /// Reads the whole file first, then rewrites it from scratch; if reading fails, the
                /// file is left untouched.
                /// </summary>
                public static void RemoveAllOf(string xmlfilename,string element)
				{
                    System.Text.Encoding encoding=System.Text.Encoding.GetEncoding("ISO-8859-1");
				 List<Eintrag>EL=new List<Eintrag>();	
				 XmlTextReader xregs=null;
				 try
					{
						xregs=new XmlTextReader(xmlfilename);
						xregs.XmlResolver=null;
						
						while (xregs.Read())
						{
						       // The reader knows the encoding only once it has read the
						       // declaration, so it is taken here and the file keeps it.
						       encoding=xregs.Encoding;
						       // Skips the removed name and the root; the extra Read steps onto
						       // the following node to take its value. Nesting is not kept,
						       // because every element is written back directly under Datas.
						       if (xregs.NodeType==XmlNodeType.Element && xregs.Name!=element
						           && xregs.Name!="Datas")
						       {Eintrag e=new Eintrag();
						        e.element=xregs.Name;
						        xregs.Read();e.tvalue=xregs.Value;
						        EL.Add(e);
						        
						       }
						}
						
						xregs.Close();
					}
					catch
					{if (xregs!=null) xregs.Close(); return;}
				
				XmlTextWriter xml=null;
				try
					{
                            xml=new XmlTextWriter(xmlfilename,encoding);
						    xml.Formatting=Formatting.Indented;
						    xml.WriteStartDocument();
                             // Comments in the old file are not carried over; a fresh
                             // date-and-time comment replaces them.
                             string s="  "+DateTime.Now.ToLongDateString()+"  " +DateTime.Now.ToLongTimeString()+"  "
						                                                        +Path.GetFileName(xmlfilename)+"  ";
						     xml.WriteComment(s);
						      xml.WriteStartElement("Datas");
                        for (int i=0;i<EL.Count;i++)
						{Eintrag e=EL[i];
							
								// Entries whose read value is empty are dropped on rewrite.
								if (e.element!="" && e.tvalue!="")
									xml.WriteElementString(e.element,e.tvalue);
							
						}
						
						xml.WriteEndElement();
						xml.WriteEndDocument();
						xml.Flush();
						xml.Close();
					}
					catch {try {if (xml!=null) xml.Close();} catch {}}
				}
					
				/// <summary>
				/// Uses the same read-then-rewrite cycle as RemoveAllOf, keeping every element and
				/// appending the new one last; a missing or unreadable file gets nothing added.
				/// </summary>
				public static void AddElement(string xmlfilename,string element,string tvalue)	
				{
					System.Text.Encoding encoding=System.Text.Encoding.GetEncoding("ISO-8859-1");
					List<Eintrag>EL=new List<Eintrag>();
				XmlTextReader xregs=null;
				Eintrag e1;	
					try
					{
						 xregs=new XmlTextReader(xmlfilename);
						 xregs.XmlResolver=null;
						
						while (xregs.Read())
						{
						       encoding=xregs.Encoding;
						       if (xregs.NodeType==XmlNodeType.Element && xregs.Name!="Datas")
						       {e1=new Eintrag();
						        e1.element=xregs.Name;
						        xregs.Read();e1.tvalue=xregs.Value;
						        EL.Add(e1);
						        
						       }
						}
						
						xregs.Close();
					}
					catch
					{if (xregs!=null) xregs.Close(); return;}
					Eintrag e=new Eintrag();
					     e.element=element;e.tvalue=tvalue;
					     // An empty tvalue is added here but skipped when writing, so it never
					     // reaches the file.
					     EL.Add(e);
					
				XmlTextWriter xml=null;
				try
					{
						xml=new XmlTextWriter(xmlfilename,encoding);
						xml.Formatting=Formatting.Indented;
						xml.WriteStartDocument();
						string s="  "+DateTime.Now.ToLongDateString()+"  " +DateTime.Now.ToLongTimeString()+"  "
						                                                        +Path.GetFileName(xmlfilename)+"  ";
						xml.WriteComment(s);
						xml.WriteStartElement("Datas");
                        for (int i=0;i<EL.Count;i++)
						{Eintrag f=EL[i];
							
								if (f.element!="" && f.tvalue!="")
									xml.WriteElementString(f.element,f.tvalue);
							
						}
						
						xml.WriteEndElement();
						xml.WriteEndDocument();
						xml.Flush();
						xml.Close();
					}
					            
					catch {try {if (xml!=null) xml.Close();} catch {}}
				}	
					
				
							
               public static void AddElement(string xmlfilename,string element,int wert)	
				{AddElement(xmlfilename,element,wert.ToString());
				}
               /// <summary>
               /// Each item triggers a full read and rewrite of the file, so an array of n values
               /// rewrites it n times, appending in array order.
               /// </summary>
               public static void AddElement(string xmlfilename,string element,int[] wert)	
				{
					
					foreach(int d in wert)
						AddElement(xmlfilename,element,d.ToString());
				}
				
               public static void AddElement(string xmlfilename,string element,long wert)	
				{AddElement(xmlfilename,element,wert.ToString());
				}
               public static void AddElement(string xmlfilename,string element,long[] wert)	
				{
					foreach(long d in wert)
						AddElement(xmlfilename,element,d.ToString());
				}
                
               public static void AddElement(string xmlfilename,string element,float wert)	
				{AddElement(xmlfilename,element,wert.ToString());
				}

               public static void AddElement(string xmlfilename,string element,float[] wert)	
				{
					foreach(float f in wert)
							AddElement(xmlfilename,element,f.ToString());
				}			
				
                         
                
               /// <summary>
               /// Unlike the instance Write for double, the value keeps double precision in its
               /// text.
               /// </summary>
               public static void AddElement(string xmlfilename,string element,double wert)	
				{AddElement(xmlfilename,element,wert.ToString());
                }

               public static void AddElement(string xmlfilename,string element,double[] wert)	
				{
					foreach(double f in wert)
							AddElement(xmlfilename,element,f.ToString());
				}					
					
              					
					
               public static void AddElement(string xmlfilename,string element,string[] wert)	
				{
					foreach(string d in wert)
						AddElement(xmlfilename,element,d);
				}	
                                                
					#endregion	

              
              
              
		
	}
}
