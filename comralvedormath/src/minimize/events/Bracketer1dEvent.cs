/*
 * Carries a snapshot of a minimum bracketer's state: three abscissas a, b and c, their function
 * values, an iteration count, and the bracketer that produced them. The full constructor routes
 * every value through the virtual setters, so a subclass that overrides a setter also changes what
 * happens during construction. ToString renders the iteration count followed by the two triples,
 * and the finished, initialized and iteration subclasses prefix that text with their own heading.
 */
using System;

namespace com.ralvedor.math.minimize.events
{
	
	public class Bracketer1dEvent:MinimizerEvent
	{
		private com.ralvedor.math.minimize.MinimumBracketer1d bracketer = null;
		private double a = 0;
		private double b = 0;
		private double c = 0;
		private double fa = 0;
		private double fb = 0;
		private double fc = 0;
		/// <summary>
		/// Internal rather than private, so code in the same assembly can read or set it without
		/// the accessors.
		/// </summary>
		internal int iterations = 0;
		
		public Bracketer1dEvent()
		{
		}
		
		public Bracketer1dEvent(com.ralvedor.math.minimize.MinimumBracketer1d bracketer, double a, double b, double c, double fa, double fb, double fc, int iterations)
		{
			setBracketer(bracketer);
			setA(a);
			setB(b);
			setC(c);
			setFa(fa);
			setFb(fb);
			setFc(fc);
			setIterations(iterations);
		}
		
		public virtual double getA()
		{
			return a;
		}
		
		public virtual double getB()
		{
			return b;
		}
		
		public virtual com.ralvedor.math.minimize.MinimumBracketer1d getBracketer()
		{
			return bracketer;
		}
		
		public virtual double getC()
		{
			return c;
		}
		
		public virtual double getFa()
		{
			return fa;
		}
		
		public virtual double getFb()
		{
			return fb;
		}
		
		public virtual double getFc()
		{
			return fc;
		}
		
		public virtual int getIterations()
		{
			return iterations;
		}
		
		public virtual void  setA(double newA)
		{
			a = newA;
		}
		
		public virtual void  setB(double newB)
		{
			b = newB;
		}
		
		public virtual void  setBracketer(com.ralvedor.math.minimize.MinimumBracketer1d newBracketer)
		{
			bracketer = newBracketer;
		}
		
		public virtual void  setC(double newC)
		{
			c = newC;
		}
		
		public virtual void  setFa(double newFa)
		{
			fa = newFa;
		}
		
		public virtual void  setFb(double newFb)
		{
			fb = newFb;
		}
		
		public virtual void  setFc(double newFc)
		{
			fc = newFc;
		}
		
		public virtual void  setIterations(int newIterations)
		{
			iterations = newIterations;
		}
		
		public override System.String ToString()
		{
            // Each line after the first is indented by twelve spaces so that the two triples line
            // up.
            System.String s = "Iteration#: " + getIterations() + "\n";
			
			s += "            (a,  b,  c ): " + "(" + getA() + ", " + getB() + ", " + getC() + ")\n" + "            (fa, fb, fc): " + "(" + getFa() + ", " + getFb() + ", " + getFc() + ")\n";
			return s;
		}
	}
}
