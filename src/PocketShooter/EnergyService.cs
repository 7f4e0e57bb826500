/*
 * Regenerates player energy over time: the maximum and the refill interval come from MedalSystem
 * definitions, while the current energy and a LastRefill epoch timestamp live in PEPlayer. A
 * one-shot scheduler timer is kept only while energy is below the maximum; UseEnergy starts it
 * when energy falls from full, PlaceEnergy stops it when energy reaches full, and UpdateEnergy
 * credits elapsed intervals and reschedules itself. EnergyChanged fires after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	public class EnergyService : AbstractService, IEnergyService
	{
		private TimeSpan _refillTime;
		private int _maxEnergy;
		private IDisposable _timer;
		private DateTime _nextRefill;
		
		#region events
		public event Action EnergyChanged = () => {};
		#endregion

		public override void Start()
		{
			_maxEnergy = Definitions.MedalSystem.GetByMedalSystemEnum( MedalSystemEnum.energy_max_value ).value;
			_refillTime = TimeSpan.FromSeconds( Definitions.MedalSystem.GetByMedalSystemEnum( MedalSystemEnum.energy_regeneration_time ).value );

			UpdateEnergy();
		}

		protected override void DisposeManagedResources()
		{
			StopTimer();
		}

		private void StopTimer()
		{
			if( _timer != null )
			{
				_timer.Dispose();
				_timer = null;
			}
		}

		#region Energy Bundles
		public List<SMEnergyBundle> GetEnergyBundles()
		{
			return Definitions.ShopEnergyPacks.All.Select( packConfig =>
			{
				SMEnergyBundle bundle = new SMEnergyBundle();
				bundle.BundleID = packConfig.ID();
				bundle.Decoration = ( packConfig.best_deal 
					                   ? StoreBundleDecoration.BestDeal
					                   : ( packConfig.most_popular 
					                                  ? StoreBundleDecoration.MostPopular
					                                  : StoreBundleDecoration.None ) );
				bundle.Name = packConfig.name;
				bundle.NumEnergy = packConfig.amount;
				bundle.Cost = packConfig.ParamsCost.CurrencyCost();
				return bundle;
			} ).ToList();
		}
		#endregion

		public Option<DateTime> GetNextRefill()
		{
			if( _timer != null )
				return _nextRefill;
			else
				return Option.None;
		}

		public Option<DateTime> GetRefillCompleteTime()
		{
			// The next refill gives one point, so the rest follow one interval each; example: max
			// 10, energy 7, next refill at T gives T plus two intervals.
			return GetNextRefill().Select( nextRefill
				=> nextRefill + TimeSpan.FromTicks( ( _maxEnergy - Persistency.PePlayer.Energy - 1 ) * _refillTime.Ticks ) );
		}

		public void PlaceEnergy( int amount )
		{
			GameStateService gameStateService = ServiceLocator.Get<GameStateService>();

			PEPlayer player = gameStateService.GameState.PePlayer;
			// Energy is not capped here and may rise above the maximum.
			player.Energy += amount;

			if( player.Energy >= _maxEnergy )
			{
				StopTimer();
			}

			EnergyChanged();
		}

		public void UseEnergy( int amount )
		{
			GameStateService gameStateService = ServiceLocator.Get<GameStateService>();

			PEPlayer player = gameStateService.GameState.PePlayer;
			int currentEnergy = player.Energy;
			int newEnergy = currentEnergy - amount;

			// The clock starts only when spending drops energy from full to below it, counting
			// from now rather than from an older LastRefill.
			if( currentEnergy >= _maxEnergy && newEnergy < _maxEnergy )
			{
				IScheduler scheduler = ServiceLocator.Get<IScheduler>();
				player.LastRefill = (long)scheduler.UtcTimeStamp;
				PSAssert.Validate( _timer == null, "Unexpected Energy Timer" );
				_nextRefill = scheduler.UtcNow + _refillTime;
				_timer = scheduler.Schedule( UpdateEnergy, _refillTime, false );
			}

			player.Energy = newEnergy;

			EnergyChanged();
		}

		private void UpdateEnergy()
		{
			bool energyChanged = ServiceLocator.Get<GameStateService>().Write( ( gameState ) =>
			{
				// Clears any pending timer first so the timer started below is the only one.
				StopTimer();

				IScheduler scheduler = ServiceLocator.Get<IScheduler>();

				PEPlayer player = gameState.PePlayer;
				int energyGenerated = 0;
				if( player.Energy < _maxEnergy )
				{
					long energyRefillTimeInSeconds = (long)_refillTime.TotalSeconds;
					// Example: interval 300 s, max 10, energy 6, 700 s since LastRefill gives
					// min(4, 2) = 2 points; LastRefill moves on 600 s, so the leftover 100 s
					// counts towards the next point, due 200 s from now.
					energyGenerated = (int)Math.Min( _maxEnergy - player.Energy, ( scheduler.UtcTimeStamp - player.LastRefill ) / energyRefillTimeInSeconds );
					player.Energy += energyGenerated;
					player.LastRefill += energyGenerated * energyRefillTimeInSeconds;

					if( player.Energy < _maxEnergy )
					{
						_nextRefill = DateTimeExtension.FromEpoch( player.LastRefill ) + _refillTime;
						_timer = scheduler.Schedule( UpdateEnergy, _nextRefill - scheduler.UtcNow, false );
					}
				}

				return energyGenerated > 0;
			} );

			if( energyChanged )
				EnergyChanged();
		}
	}
}
