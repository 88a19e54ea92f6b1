using System;
using Bracket = com.ralvedor.math.util.Bracket;
using Minimizable1d = com.ralvedor.math.function.Minimizable1d;
using Interval = com.ralvedor.math.util.Interval;
using MathUtils = com.ralvedor.math.util.MathUtils;
using Parabola = com.ralvedor.math.functions.Parabola;
using Point = com.ralvedor.math.geometry2d.Point;
using PointXComparator = com.ralvedor.math.geometry2d.PointXComparator;
using Minimizer1dEvent = com.ralvedor.math.minimize.events.Minimizer1dEvent;
using Minimizer1dInitializedEvent = com.ralvedor.math.minimize.events.Minimizer1dInitializedEvent;
using Minimizer1dGoldenSectionStepEvent = com.ralvedor.math.minimize.events.Minimizer1dGoldenSectionStepEvent;
using Minimizer1dParabolicStepEvent = com.ralvedor.math.minimize.events.Minimizer1dParabolicStepEvent;
using Minimizer1dFinishedEvent = com.ralvedor.math.minimize.events.Minimizer1dFinishedEvent;
namespace com.ralvedor.math.minimize
{
	
	/// <summary> This class is an implementation of Brent's 1D minimization
	/// algorithm.  Based on the one in Numerical Recipes
	/// in C, 2'nd edition.  This method uses a combination of golden
	/// section search, and inverse quadratic interpolation.
	/// 
	/// </summary>
	public class BrentMinimizer:Minimizer1dBase
	{
		/// <summary>
		/// Used only when the function does not supply its own bracket.
		/// </summary>
		internal MinimumBracketer1d bracketer = new DefaultMinimumBracketer1d();
		
		public BrentMinimizer()
		{
		}
		
		public virtual MinimumBracketer1d getBracketer()
		{
			return bracketer;
		}
		
        
        /// <summary>
        /// This procedure tries to find a bracket of a true minimum, based on
        /// the bracketing points, their function values, and two extra points.
        /// <p>
        /// First it sorts the points by x-coordinate.  If there are some
        /// duplicates (which can happen due to round-off error) then it removes
        /// those.  Then, among the interior points whose function value is the
        /// minimum seen, it picks the one with the narrowest surrounding bracket.
        /// </summary>
        /// <param name="xs">An array of 5 x-coordinates.
        /// </param>
        /// <param name="fs">An array of 5 function values corresponding to the
        /// x-coordinates given in xs.
        /// </param>
        /// <returns> An array of 6 doubles holding, in order, x and f(x) of the
        /// lower end, the middle point and the upper end of the new bracket.
        /// It may return null, if there is no new bracket which can be formed
        /// from the data given.
        /// </returns>
      public virtual double[] improveBracket(double[] xs, double[] fs)
		{
			
			// xs and fs must each hold at least 5 entries. Only the first 5 are read.
			Point[] p = new Point[5];
			for (int k = 0; k < p.Length; ++k)
			{
				p[k] = new Point(xs[k], fs[k]);
			}
			// sort the points by x-coordinate
			System.Array.Sort(p, new PointXComparator());
			// Compacts the sorted array in place so that p[0..slot] has distinct x values. When x
			// values are equal, the first one after sorting is kept.
			int slot = 0, i;
			for (i = 1; i < p.Length; ++i)
			{
				if (p[i].x != p[slot].x)
				{
					++slot;
					p[slot] = p[i];
				}
			}
			// Only interior points (1 to slot-1) are candidates, because the new middle point
			// needs a neighbour on each side.
			double minimum = System.Double.PositiveInfinity;
			for (i = 1; i < slot; ++i)
			{
				if (p[i].y <= minimum)
					minimum = p[i].y;
			}
			
			double narrowest = System.Double.PositiveInfinity;
			int narrowestIndex = - 1;
			for (i = 1; i < slot; ++i)
			{
				// Uses <= with the minimum, so when several points tie, the one with the narrowest
				// neighbours wins. If fewer than 3 distinct x values remain, no candidate exists
				// and the result is null.
				if (p[i].y <= minimum && narrowest > System.Math.Abs(p[i - 1].x - p[i + 1].x))
				{
					narrowestIndex = i;
					narrowest = System.Math.Abs(p[i - 1].x - p[i + 1].x);
				}
			}
			double[] retVal = null;
            if (narrowestIndex != -1)
            {
                retVal = new double[] { p[narrowestIndex - 1].x, p[narrowestIndex - 1].y, p[narrowestIndex].x, p[narrowestIndex].y, p[narrowestIndex + 1].x, p[narrowestIndex + 1].y };
            }
			return retVal;
		}
		
		public override void  minimize()
		{
			Minimizable1d func = getFunctionToMinimize();
			
			/* Test for the case that the function does not know it's bracket -- 
			* In this case, we need to find a minimum value and it's bracket.
			*/
            Bracket bracket = func.getBracket();
			if (bracket == null)
			{
				if (getBracketer() != null)
				{
					MinimumBracketer1d bracketer = getBracketer();
					bracketer.setFunction(func);
                    // The bracketer always starts from the points 0 and 1, whatever the function's
                    // scale.
                    bracketer.setInitialSearchPoints(new Interval(0, 1));
					try
					{
						bracket = bracketer.getBracket();
					}
					catch (BracketerException ex)
					{
                        throw new MinimizerException("Can't bracket the minimum.  The function did not supply a bracket, and the bracketer reported an error while bracketing.  Details: " + ex.Message);
					}
					if (bracket == null)
                        throw new MinimizerException("Can't bracket the minimum.  The function did not supply a bracket, and no bracketer is set in the \"bracket\" property.");
				}
				else
                    throw new MinimizerException("Can't bracket the minimum.  The function did not supply a bracket, and no bracketer is set in the \"bracket\" property.");
			}
			// else we will use the function's self-supplied bracket.


            double ax = bracket.getBounds().getLo();
            double bx = bracket.getValue();
            double cx = bracket.getBounds().getHi();
            double xmid = (ax + cx) / 2;
			
			/* Take e and d from x.Brent's algorithm:  e is the length of the interval
			*  over which we're going to bracket the minimum . d is a step away from
			*  minimum point.  This quantity d is either (a) the result of a golden 
			*  ratio step, or (b) based on the quadratic interpolation of 3 points.
			*/
			double d, e;
            // d and e start at the wider half of the bracket. This makes the first parabolic step
            // pass the size test against e.
            d = System.Math.Max(bx - ax, cx - bx);
            e = System.Math.Max(bx - ax, cx - bx);
			double e_second_from_last;
			
			double x;
			
			double fu;
			double fa = func.f(ax), fc = func.f(cx), fb = func.f(bx);
			// w and nw are the two extra points used for the parabola fit, with values v and vw.
			// They start at the bracket ends.
			double w = ax, nw = cx, v = fa, vw = fc;
			double eps = MathUtils.getDoublePrecision();
            double tol1 = System.Math.Abs(xmid * eps);
			
            setFinalBracket(bracket);
            setActualFTol(computeFTol(fa, fb, fc));
            setActualTol(computeTol(ax, cx));
			setActualIterations(0);
			// Counts the three evaluations of fa, fc and fb above.
			setFunctionEvaluations(3);
			bool quitOnMaxIterations = true;
			bool quitOnFTol = true;
			bool quitOnTol = true;
			
			Parabola pfit = new Parabola();
			try
			{
                // Building a Bracket throws when bx lies outside [ax, cx]. That exception is
                // turned into MinimizerException.
                fireMinimizerEvent(new Minimizer1dInitializedEvent(this, new Bracket(new Interval(ax, cx), bx), fb));
			}
			catch (Bracket.ValueNotInIntervalException ex)
			{
				throw new MinimizerException("Bracket is not valid.");
			}
			while (true)
			{
				// Each quit flag is false when its stop condition is met. The checks run in the
				// order max iterations, ftol, tol, and the first one met ends the loop, so at most
				// one flag ends false.
				quitOnMaxIterations = !((getActualIterations() >= getMaxIterations()) && isUseMaxIterations());
				if (!quitOnMaxIterations)
					break;
				// Besides the user's ftol, the loop always stops once the ftol falls to the
				// relative precision of the mean end value, even when useFTol is off.
				quitOnFTol = !(((getActualFTol() <= getRequiredFTol()) && isUseFTol()) || (getActualFTol() <= eps * (fa + fc) / 2));
				if (!quitOnFTol)
					break;
				// Likewise, the loop always stops when the width reaches 4*|xmid|*eps, even when
				// useTol is off.
				quitOnTol = !(((getActualTol() <= getRequiredTol()) && isUseTol()) || (getActualTol() <= 4 * tol1));
				if (!quitOnTol)
					break;
				xmid = (ax + cx) / 2;
				tol1 = System.Math.Abs(xmid * eps);
                if (((cx - ax) > 4 * xmid * eps))
                {
                    e_second_from_last = e;
                    e = d;
                    // d is the vertex offset from bx. The parabola step is accepted only if it is
                    // under half of the step from two iterations earlier, is a number, and its
                    // vertex lies inside [ax, cx]. This rules out steps that are too large or that
                    // oscillate.
                    d = pfit.setPointsThrough(nw, vw, bx, fb, w, v);
                    // If it can't compute a parabolic step, use golden ratio method
                    if (System.Math.Abs(d) >= System.Math.Abs(e_second_from_last / 2) || System.Double.IsNaN(d) || (pfit.getVertexX() < ax || pfit.getVertexX() > cx))
                    {
                        // The golden step goes into the larger side of the bracket, measured from
                        // bx.
                        e = (bx >= xmid) ? (ax - bx) : (cx - bx);
                        d = (GoldenRatioConstants.GoldC * e);
                        x = bx + d;
                        try
                        {
                            fireMinimizerEvent(new Minimizer1dGoldenSectionStepEvent(this, new Bracket(new Interval(ax, cx), bx), fb));
                        }
                        catch (Bracket.ValueNotInIntervalException ex)
                        {
                            throw new MinimizerException("Bracket is not valid.");
                        }
                    }
                    // Quadratic interpolation successful.  Keep the parabolic
                    // step inside the bracket and away from its points.
                    else
                    {
                        x = pfit.getVertexX();
                        // The trial point is kept at least tol1 away from both ends and from bx,
                        // so it never repeats an evaluation that gives no information.
                        if (x - ax < tol1)
                            x = ax + tol1;
                        if (cx - x < tol1)
                            x = cx - tol1;
                        if (System.Math.Abs(bx - x) < tol1)
                        {
                            x = ((bx - ax) > (cx - bx)) ? bx - tol1 : bx + tol1;
                        }
                        try
                        {
                            fireMinimizerEvent(new Minimizer1dParabolicStepEvent(this, new Bracket(new Interval(ax, cx), bx), fb));
                        }
                        catch (Bracket.ValueNotInIntervalException ex)
                        {
                            throw new MinimizerException("Bracket is not valid.");
                        }
                    }
                }
                else // Golden ratio method
                {
                    e = (bx >= xmid) ? (ax - bx) : (cx - bx);
                    d = (GoldenRatioConstants.GoldC * e);
                    x = bx + d;
                    try
                    {
                        fireMinimizerEvent(new Minimizer1dGoldenSectionStepEvent(this, new Bracket(new Interval(ax, cx), bx), fb));
                    }
                    catch (Bracket.ValueNotInIntervalException ex)
                    {
                        throw new MinimizerException("Bracket is not valid.");
                    }
                }

				fu = func.f(x);
                incrementFunctionEvaluations();
				// The trial point is better, so bx becomes one end of the narrowed bracket. The
				// old best point shifts into w, and w shifts into nw.
				if (fu < fb)
				{
					if (x >= bx)
					{
						ax = bx;
						fa = fb;
					} else
					{
						cx = bx;
						fc = fb;
					}
					
					nw = w;
					w = bx;
					bx = x;
					vw = v;
					v = fb;
					fb = fu;
                    

				} else
				{
					// The trial point is worse, so it replaces the end on its own side. It becomes
					// w or nw only if its value beats those points, or if they coincide with bx.
					if (x < bx)
					{
						ax = x;
						fa = fu;
					}
					else
					{
						cx = x;
						fc = fu;
					}
					
					if ((fu <= v) || (w == bx))
					{
						nw = w;
						w = x;
						vw = v;
						v = fu;
					}
                    else if ((fu <= vw) || (nw == bx) || nw == w )
					{
						nw = x;
						vw = fu;
					}
				}
				
				double[] xs = new double[]{ax, cx, bx, nw, w};
				double[] fs = new double[]{fa, fc, fb, vw, v};
				
				// Picks the tightest valid bracket among the five known points. This can undo the
				// update above if a better triple exists among the fit points.
				double[] tmp = improveBracket(xs, fs); 
				if (tmp != null)
				{
					// When the triple changes, w and nw are reset to the new ends so that the next
					// fit uses points that differ from bx.
					if (ax != tmp[0] || bx != tmp[2] || cx != tmp[4])
					{
						w = tmp[0];
						nw = tmp[4];
						v = tmp[1];
						vw = tmp[5];
					}
					ax = tmp[0];
					fa = tmp[1];
					bx = tmp[2];
					fb = tmp[3];
					cx = tmp[4];
					fc = tmp[5];
				}
                // The stopping checks at the top of the loop read these values.
                setActualTol(computeTol(ax, cx));
                setActualFTol(computeFTol(fa, fb, fc));
				incrementActualIterations();
			}
			// The flags are inverted because each quit variable is false exactly when its stop
			// condition was met.
			setStoppedOnMaxIterations(!quitOnMaxIterations);
			setStoppedOnFTol(!quitOnFTol);
			setStoppedOnTol(!quitOnTol);
			try
			{
				setFinalBracket(new Bracket(new Interval(ax, cx), bx));
			}
			catch (Bracket.ValueNotInIntervalException ex)
			{
				throw new MinimizerException("Final bracket is not value.");
			}
			try
			{
				fireMinimizerEvent(new Minimizer1dFinishedEvent(this,new Bracket(new Interval(ax, cx), bx), fb));
			}
			catch (Bracket.ValueNotInIntervalException ex)
			{
				throw new MinimizerException("Bracket is not valid.");
			}
		}
		public virtual void  setBracketer(MinimumBracketer1d newBracketer)
		{
			bracketer = newBracketer;
		}
	}
}
