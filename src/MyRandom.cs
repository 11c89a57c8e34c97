/*
 * Wraps a clock-seeded Random: iRandom gives whole numbers from von to bis inclusive, fRandom
 * gives floats from von up to bis.
 */
using System;

namespace MyTools
{
	public class MyRandom 
	{
		Random rnd;
		
		public MyRandom()
		{
		rnd=new Random((int)DateTime.Now.Ticks);
		}
		public long iRandom(long von,long bis)
			{
		double d= rnd.NextDouble();
		double dd=bis-von+1;
		d*=dd;
		return von+(long)d; 
			}
		
		public float fRandom(float von,float bis)
			{
		double d= rnd.NextDouble();
		float dd=bis-von;
		d*=dd;
		return (float)(von+d); 
			}
		
	}
}
